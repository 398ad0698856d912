/*
 * Handles clicks on shutter, curtain, slat and bus-device icons by opening the matching detail
 * page. CanDoAction filters by the model's Category. DoAction then picks a page by the model's
 * SubCategory string. When IsScenario is set, DoAction also attaches one-shot handlers to the
 * page's accept and close buttons. Those handlers turn the buttons into this behavior's
 * AddElementEvent and RemoveElementEvent, so a scenario editor can learn what the user chose.
 */
using Widgets;
using Widgets.IconWidget;
using ByMeLib;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using Xamarin.Forms;

namespace Widgets.Common.CommonBehaviour
{
    public class ShuttersBehavior : IBehavior
    {
        /// <summary>
        /// Set by the caller before DoAction. It is passed to every detail page, and it decides
        /// whether the button-to-event wiring happens.
        /// </summary>
        public bool IsScenario { get; set; }
        /// <summary>
        /// Claims a click only when the model's Category is Tapparelle or KnxDevice (a bus device,
        /// whose panel it opens). The model must implement IPlantObject or the cast throws.
        /// </summary>
        public bool CanDoAction(EventArgsItemClicked args)
        {
            var category = ((IPlantObject)args.ClickedItem.Model).Category;
            if (category == Constants.ItemsCategory.Tapparelle || category == Constants.ItemsCategory.KnxDevice)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A model that fails the IPlantObject cast throws here. A SubCategory that matches none of
        /// the branches opens nothing and raises nothing.
        /// </summary>
        public void DoAction(EventArgsItemClicked args)
        {
            var iconWidget = args.ClickedItem;
            var subCategory = ((IPlantObject)iconWidget.Model).SubCategory;
            // The `as` cast gives null for any model that is not a SystemFunctionData. A
            // KnxDevice-category model of another type therefore skips the KNX panel and falls
            // through to the SubCategory checks.
            var model = iconWidget.Model as SystemFunctionData;
            // This check comes before any SubCategory test, so a SystemFunctionData with
            // IsKnxDevice always gets the KNX panel and returns early.
            if (model != null && model.IsKnxDevice)
            {
                Application.Current.MainPage.Navigation.TryPushAsync(new CommonLandscapeView.KNX.KnxManagementPanel(model.Uid));
                return;
            }
            if ("SS_Shutter_Position".Equals(subCategory) || "SS_Curtain_Position".Equals(subCategory))
            {
                var plantId = ((IPlantObject)iconWidget.Model).Id;

                // The last argument is true only for SS_Curtain_Position, so one page class serves
                // both shutters and curtains.
                var shutterPositionDetails = new CommonLandscapeView.SystemFunctionDetails.ShutterDetails.ShutterPositionDetails(plantId, IsScenario, "SS_Curtain_Position".Equals(subCategory));

                if (IsScenario)
                {
                    // The names are crossed: RemoveElement runs on accept and raises
                    // AddElementEvent. Each handler detaches both subscriptions, so whichever
                    // button fires first ends the wiring and the other button raises nothing.
                    void RemoveElement(object s, System.EventArgs e)
                    {
                        AddElementEvent?.Invoke(this, null);
                        shutterPositionDetails.AcceptButtonEvent -= RemoveElement;
                        shutterPositionDetails.CloseButtonEvent -= AcceptElement;
                    }

                    void AcceptElement(object s, System.EventArgs e)
                    {
                        RemoveElementEvent?.Invoke(this, null);
                        shutterPositionDetails.AcceptButtonEvent -= RemoveElement;
                        shutterPositionDetails.CloseButtonEvent -= AcceptElement;
                    }

                    // Subscribing before the push means a button cannot fire before a handler is
                    // attached.
                    shutterPositionDetails.AcceptButtonEvent += RemoveElement;
                    shutterPositionDetails.CloseButtonEvent += AcceptElement;
                }

                // The returned task is not awaited, so DoAction returns before navigation
                // completes.
                Application.Current.MainPage.Navigation.TryPushAsync(shutterPositionDetails);
            }
            else if ("SS_Shutter_WithoutPosition".Equals(subCategory) || "SS_Curtain_WithoutPosition".Equals(subCategory))
            {
                // This page receives the whole icon widget rather than the plant Id that the
                // position pages get.
                var shutterWithoutPositionDetail = new CommonLandscapeView.SystemFunctionDetails.ShutterDetails.ShutterWithoutPositionDetail(iconWidget, IsScenario, "SS_Curtain_WithoutPosition".Equals(subCategory));

                if (IsScenario)
                {
                    void RemoveElement(object s, System.EventArgs e)
                    {
                        AddElementEvent?.Invoke(this, null);
                        shutterWithoutPositionDetail.AcceptButtonEvent -= RemoveElement;
                        shutterWithoutPositionDetail.CloseButtonEvent -= AcceptElement;
                    }

                    void AcceptElement(object s, System.EventArgs e)
                    {
                        RemoveElementEvent?.Invoke(this, null);
                        shutterWithoutPositionDetail.AcceptButtonEvent -= RemoveElement;
                        shutterWithoutPositionDetail.CloseButtonEvent -= AcceptElement;
                    }

                    shutterWithoutPositionDetail.AcceptButtonEvent += RemoveElement;
                    shutterWithoutPositionDetail.CloseButtonEvent += AcceptElement;
                }

                Application.Current.MainPage.Navigation.TryPushAsync(shutterWithoutPositionDetail);
            }
            else if ("SS_Shutter_SlatPosition".Equals(subCategory))
            {
                // No curtain flag is passed, because this branch only handles
                // SS_Shutter_SlatPosition.
                var slatPositionDetails = new CommonLandscapeView.SystemFunctionDetails.ShutterDetails.SlatPositionDetails(((IPlantObject)iconWidget.Model).Id, IsScenario);

                if (IsScenario)
                {
                    void RemoveElement(object s, System.EventArgs e)
                    {
                        AddElementEvent?.Invoke(this, null);
                        slatPositionDetails.AcceptButtonEvent -= RemoveElement;
                        slatPositionDetails.CloseButtonEvent -= AcceptElement;
                    }

                    void AcceptElement(object s, System.EventArgs e)
                    {
                        RemoveElementEvent?.Invoke(this, null);
                        slatPositionDetails.AcceptButtonEvent -= RemoveElement;
                        slatPositionDetails.CloseButtonEvent -= AcceptElement;
                    }

                    // The close-then-accept order of subscription has no effect, because each
                    // button has its own event.
                    slatPositionDetails.CloseButtonEvent += AcceptElement;
                    slatPositionDetails.AcceptButtonEvent += RemoveElement;
                }
                Application.Current.MainPage.Navigation.TryPushAsync(slatPositionDetails);
            }
            else if ("SS_Shutter_SlatWithoutPosition".Equals(subCategory))
            {
                // Like the without-position shutter page, this page takes the icon widget itself.
                var slatWithoutPosition = new CommonLandscapeView.SystemFunctionDetails.ShutterDetails.SlatWithoutPosition(iconWidget, IsScenario);

                if (IsScenario)
                {
                    void RemoveElement(object s, System.EventArgs e)
                    {
                        AddElementEvent?.Invoke(this, null);
                        slatWithoutPosition.AcceptButtonEvent -= RemoveElement;
                        slatWithoutPosition.CloseButtonEvent -= AcceptElement;
                    }

                    void AcceptElement(object s, System.EventArgs e)
                    {
                        RemoveElementEvent?.Invoke(this, null);
                        slatWithoutPosition.AcceptButtonEvent -= RemoveElement;
                        slatWithoutPosition.CloseButtonEvent -= AcceptElement;
                    }

                    slatWithoutPosition.AcceptButtonEvent += RemoveElement;
                    slatWithoutPosition.CloseButtonEvent += AcceptElement;
                }

                Application.Current.MainPage.Navigation.TryPushAsync(slatWithoutPosition);
            }
        }

        /// <summary>
        /// Raised only when IsScenario is set, and with a null EventArgs. Its handlers run on
        /// close.
        /// </summary>
        public event System.EventHandler RemoveElementEvent;
        /// <summary>
        /// Raised when the accept button is pressed in scenario mode. It also passes null args.
        /// </summary>
        public event System.EventHandler AddElementEvent;
    }
}
