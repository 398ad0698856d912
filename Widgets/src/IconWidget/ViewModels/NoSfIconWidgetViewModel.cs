using System.Runtime.CompilerServices;
using ByMeLib.Connections;
using ByMeLib.DataModel;

using Swordfish.NET.Collections;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.IconWidget.ViewModels
{
    /// <summary>
    /// Class that represent the presentation layer of NoSfIconWidgetView
    /// </summary>
    ///   
    /// <inheritdoc />
    public class NoSfIconWidgetViewModel : IconWidgetViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NoSfIconWidgetViewModel"/> class.
        /// </summary>
        public NoSfIconWidgetViewModel() : base(null)
        {
        }

        /// <summary>
        /// The set enabled.
        /// </summary>
        /// <param name="connectedGateways">
        /// The connected gateways.
        /// </param>
        public override bool SetEnabled(ConcurrentObservableCollection<IpcClient> connectedGateways)
        {
            // With no model behind the tile, gateways never change the state; whatever Enabled
            // already holds is returned unchanged.
            return Enabled;
        }
    }
}
