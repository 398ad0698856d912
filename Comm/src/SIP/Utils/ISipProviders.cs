/*
 * Supplies SIP address data: a list of transfer contacts plus two single address items.
 */
using System.Collections.Generic;

namespace Comm.SIP.Utils
{
    public interface ISipProviders
    {
        List<SipXferAddressItem> GetXferContactsList();
        MyAptSgaSipAddressItem GetMyAptSgaSipAddress();
        MagicAptIntercomSipAddressItem GetMagicAptIntercomSipAddress();
    }


}
