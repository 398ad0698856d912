/*
 * Handles clicks on irrigator tiles, and acts only on the multi-zone subcategory. Under the
 * Personalizza main category it opens the weekly programming page. Otherwise it opens the
 * irrigation details page, which in scenario mode forwards its accept and close buttons as
 * AddElementEvent and RemoveElementEvent.
 */
using System;
using static ByMeLib.Constants;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.NavigationManager;
using Widgets.CommonLandscapeView.LogicPrograms.Personalizza.EditPrograms.WeeklyProgramming;
using Widgets.CommonLandscapeView.SystemFunctionDetails.IrrigationDetails;
using Widgets.IconWidget.ViewModels;
using Xamarin.Forms;

namespace Widgets.Common.CommonBehaviour
{
    public class IrrigationBehaviour:IBehavior
    {
        public event EventHandler RemoveElementEvent;
        public event EventHandler AddElementEvent;
        /// <summary>
        /// Passed to IrrigationDetails and enables the event relay. The programming page does not
        /// receive it.
        /// </summary>
        public bool IsScenario { get; set; }
        public bool CanDoAction(EventArgsItemClicked args)
        {
            var category = args.ClickedItem.Model.Category;

            return category == ItemsCategory.Irrigator;
        }

        public void DoAction(EventArgsItemClicked args)
        {
            var item = args.ClickedItem;
            // Irrigator items with any other SubCategory do nothing on click.
            if ("SS_Irrigation_MultiZones".Equals(item.Model.SubCategory))
            {
                var uid = item.Model.Uid;
                // In Personalizza (the irrigation setting) an irrigation opens its weekly programming.
                if (NavigationManager.Instance.GetMainCategory() == ItemsCategory.Personalizza)
                {
                    Application.Current.MainPage.Navigation.TryPushAsync(new IrrigationProgramming(uid));
                    // The return keeps the details page from being pushed as well.
                    return;
                }

                var irrigatorDetails = new IrrigationDetails(uid, IsScenario);
                if (IsScenario)
                {
                    // The handlers are declared as null first so each can unsubscribe both. Only
                    // the first accept or close is forwarded.
                    EventHandler onAccept = null;
                    EventHandler onClose = null;
                    onAccept = (s, e) =>
                    {
                        AddElementEvent?.Invoke(this, null);
                        irrigatorDetails.AcceptButtonEvent -= onAccept;
                        irrigatorDetails.CloseButtonEvent -= onClose;
                    };

                    onClose = (s, e) =>
                    {
                        RemoveElementEvent?.Invoke(this, null);
                        irrigatorDetails.AcceptButtonEvent -= onAccept;
                        irrigatorDetails.CloseButtonEvent -= onClose;
                    };
                    irrigatorDetails.AcceptButtonEvent += onAccept;
                    irrigatorDetails.CloseButtonEvent += onClose;
                }

                
                // This push is not awaited, so control comes back before navigation completes.
                Application.Current.MainPage.Navigation.TryPushAsync(irrigatorDetails);
            }
        }
    }
}
