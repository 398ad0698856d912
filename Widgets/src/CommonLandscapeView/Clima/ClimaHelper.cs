using System.Linq;
using ByMeLib.DataModel;

namespace Widgets.CommonLandscapeView.Clima
{
    public static class ClimaHelper
    {
        /// <summary>
        /// A zone follows the centralized on/off behaviour when its gateway reports that
        /// behaviour (the SFE_State_OnBehaviour state); a null zone does not.
        /// </summary>
        public static bool IsCentralizedClimaAllowed(SystemFunctionData clima) =>
            clima?.States?.Any(s => s.Sfetype == "SFE_State_OnBehaviour") == true;
    }
}
