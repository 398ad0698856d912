/*
 * Opens the audio detail page for a clicked multimedia item, picking the mobile or standard page
 * by device type. In scenario mode it forwards the page's accept and close buttons as
 * AddElementEvent and RemoveElementEvent.
 */
using System;
using ByMeLib;
using static ByMeLib.Constants;
using Widgets.CommonLandscapeView.Audio;
using Xamarin.Forms;
using ByMeLib.ExtensionsAndUtils;

namespace Widgets.Common.CommonBehaviour
{
    public class AudioBehavior : IBehavior
    {
        /// <summary>
        /// Passed to the details page; when true, accept and close are forwarded.
        /// </summary>
        public bool IsScenario { get; set; }
        public event EventHandler RemoveElementEvent;
        public event EventHandler AddElementEvent;
        public bool CanDoAction(EventArgsItemClicked args)
        {
            return args.ClickedItem.Model.Category == ItemsCategory.Multimedia;
                }
        public void DoAction(EventArgsItemClicked args)
        {
            var iconWidget = args.ClickedItem;
            // Unavailable items are ignored; no page opens.
            if (iconWidget.ActiveStatus == ItemsState.NotAvailable)
            {
                return;
            }
            AudioDetailsBase audioDetails;
            if(ByMeLib.Constants.UIMeasure.DeviceType==DeviceType.mobile)
                audioDetails = new AudioMobileDetails(iconWidget.Model.Uid, IsScenario);
            else
                audioDetails = new AudioDetails(iconWidget.Model.Uid, IsScenario);
            if (IsScenario)
            {
                // Each handler detaches both, so after the first accept or close, later presses
                // raise nothing.
                void OnAccept(object s, EventArgs e)
                {
                    AddElementEvent?.Invoke(this, null);
                    audioDetails.AcceptButtonEvent -= OnAccept;
                    audioDetails.CloseButtonEvent -= OnClose;
                }
                void OnClose(object s, EventArgs e)
                {
                    RemoveElementEvent?.Invoke(this, null);
                    audioDetails.AcceptButtonEvent -= OnAccept;
                    audioDetails.CloseButtonEvent -= OnClose;
                }
                audioDetails.AcceptButtonEvent += OnAccept;
                audioDetails.CloseButtonEvent += OnClose;

            };
            // Not awaited; DoAction returns before the push completes.
            Application.Current.MainPage.Navigation.TryPushAsync(audioDetails);
        }
    }
}
