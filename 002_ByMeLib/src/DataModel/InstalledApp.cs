using System.Collections.Generic;
using Realms;

namespace ByMeLib.DataModel
{
    [Preserve(AllMembers = true)]
    public class InstalledApp : RealmObject
    {
    }
}
