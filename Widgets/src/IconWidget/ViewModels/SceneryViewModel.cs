using System;
using System.Linq;
using ByMeLib.Connections;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using Swordfish.NET.Collections;

namespace Widgets.IconWidget.ViewModels
{
    /// <summary>
    /// Class that represent the presentation layer of ScenarioWidgetView
    /// </summary>
    ///   
    /// <inheritdoc />
    public sealed class SceneryViewModel : IconWidgetViewModel
    {
        /// <summary>
        /// Gets a value indicating whether is locked.
        /// </summary>
        public bool IsLocked { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SceneryViewModel"/> class.
        /// </summary>
        /// <param name="model">
        /// The model.
        /// </param>
        public SceneryViewModel(ISystemFunction model) : base(model)
        {
            // Update relies on the model being SceneryData, so any other model type is rejected at
            // construction rather than leaving a tile with no title.
            if (!(model is SceneryData)) throw new ArgumentException("Cannot create object from model which is not a SceneryDataModel");
        }

        /// <inheritdoc />
        public override void Update(ISystemFunction sf)
        {
            base.Update(sf);
            var scenery = sf as SceneryData;

            // A model of another type leaves Title and IsLocked as they were; only the base update
            // applies.
            if (scenery != null)
            {
                this.Title = scenery.TryGetLocalizedName();
                this.IsLocked = scenery.IsLocked;
            }
        }

        /// <summary>
        /// The set enabled.
        /// </summary>
        /// <param name="connectedGateways">
        /// The connected gateways.
        /// </param>
        public override bool SetEnabled(ConcurrentObservableCollection<IpcClient> connectedGateways)
        {
            // Enabled when at least one connected gateway reports model AG, AG+ or BLEG. Null
            // entries are skipped, and an empty collection gives false.
            return connectedGateways.Any(
                    gateway => gateway?.Model == "AG"
                               || gateway?.Model == "AG+"
                               || gateway?.Model == "BLEG");
        }
    }
}
