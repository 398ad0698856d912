using System;
using System.Linq;
using ByMeLib.Connections;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using Comm.Log;
using Swordfish.NET.Collections;
using Widgets.ByMeGridWidget;
using static ByMeLib.Constants.ItemsCategory;

namespace Widgets.IconWidget.ViewModels
{
    /// <summary>
    /// View Model for the VideoEntryPhone
    /// </summary>
    ///   
    /// <inheritdoc />
    public sealed class SfDataVideoEntryPhoneViewModel : IconWidgetViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SfDataVideoEntryPhoneViewModel"/> class.
        /// </summary>
        /// <param name="model">
        /// The model.
        /// </param>
        /// <param name="container">
        /// The container.
        /// </param>
        public SfDataVideoEntryPhoneViewModel(ISystemFunction model, NavigationStreamPart container) : base(model)
        {
            // SetIsCamera and SetEnabled cast the model to SfDataVideoEntryphone, so other model
            // types are rejected here.
            if (!(model is SfDataVideoEntryphone)) throw new ArgumentException("Cannot create object from model which is not a SFDataVideoentryphone");

            this.IsCamera = this.SetIsCamera(model, container);
        }
        
        /// <inheritdoc />
        public override void Update(ISystemFunction sf)
        {
            // The status is set to On before the base update runs, so every call starts from On
            // and the base update can act on or replace it.
            ActiveStatus = ByMeLib.Constants.ItemsState.Active;

            base.Update(sf);
            // The top title is cleared after the base update, so it stays empty whatever the base
            // set.
            this.TopTitle = "";

            this.Title = (sf as ILocalizeable).TryGetLocalizedName();
        }

        /// <summary>
        /// The set is camera.
        /// </summary>
        /// <param name="model">
        /// The model.
        /// </param>
        /// <param name="container">
        /// The container.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool SetIsCamera(ISystemFunction model, NavigationStreamPart container)
        {
            bool isCamera = false;
            LogBroker.Instance.TraceDebug($"Container exists {(container != null)}");
            // Only plate models that are shown inside a container can be cameras;
            // everything else stays false.
            if ((model as IPlantObject).Category == Plate
                && container != null)
            {
                // Only the first container's category is used; an empty container list gives the
                // default value, which matches no case.
                var parentCategory = container.Containers.Select(x => x.Key.Item1).FirstOrDefault();
                LogBroker.Instance.TraceDebug($"Parent category - {parentCategory}");
                switch (parentCategory)
                {
                    case Abilitazioni:
                        // In the permissions configuration, the tile is a camera unless the plate
                        // is a favourite.
                        isCamera = !(model as SfDataVideoEntryphone)?.IsPlateFavourite() ?? false;
                        break;
                    case ItemsCategory.MainGridContainer:
                    case ItemsCategory.VideoEntryphone:
                    case ItemsCategory.VideoentryPhoneGridSettings:
                    case ProductsConfiguration:
                        isCamera = true;
                        break;
                }
            }

            LogBroker.Instance.TraceDebug($"IsCamera - {isCamera}");

            return isCamera;
        }

        /// <summary>
        /// The set enabled.
        /// </summary>
        /// <param name="connectedGateways">
        /// The connected gateways.
        /// </param>
        public override bool SetEnabled(ConcurrentObservableCollection<IpcClient> connectedGateways)
        {
            var boolean = true;

            // Digital cameras are always enabled. Other devices need a gateway UID that matches
            // the Duid of a connected gateway, and a missing UID disables the tile.
            if ((Model as SfDataVideoEntryphone)?.Sftype != "SF_Digital_Camera")
            {
                boolean = Model.GatewayUid != null
                          && connectedGateways.Any(gateway => gateway.Duid == Model.GatewayUid);
            }

            return boolean;
        }
    }
}
