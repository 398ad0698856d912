/*
 * Holds the bindable state of an outgoing video call screen: an incoming call animation, an
 * activity indicator, the call video area, a digital camera layout, and the content shown in the
 * video area. Every setter hands its backing field to the base class's SetProperty instead of
 * assigning it directly. SetSize fits the title size to the screen height.
 */
using System.Runtime.CompilerServices;
using ByMeLib;
using static ByMeLib.Constants;
using Swordfish.NET.Collections;
using Widgets.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.VideoCall
{
    public class OutgoingCallViewModel : BaseViewModel
    {
        /// <summary>
        /// Layout and animation visibility are separate flags, so the container and the animation
        /// inside it can be shown or hidden independently.
        /// </summary>
        private bool _isIncomingCallAnimationLayoutVisible;
        public bool IsIncomingCallAnimationLayoutVisible
        {
            get { return _isIncomingCallAnimationLayoutVisible; }
            set { SetProperty(ref _isIncomingCallAnimationLayoutVisible, value); }
        }

        private bool _isIncomingCallAnimationVisible;
        public bool IsIncomingCallAnimationVisible
        {
            get { return _isIncomingCallAnimationVisible; }
            set { SetProperty(ref _isIncomingCallAnimationVisible, value); }
        }

        private bool _isIncomingCallAnimationLooping;
        public bool IsIncomingCallAnimationLooping
        {
            get { return _isIncomingCallAnimationLooping; }
            set { SetProperty(ref _isIncomingCallAnimationLooping, value); }
        }

        /// <summary>
        /// Nothing here derives the animation's size requests, so callers must set them.
        /// </summary>
        private double _incomingCallAnimationHeightRequest;
        public double IncomingCallAnimationHeightRequest
        {
            get { return _incomingCallAnimationHeightRequest; }
            set { SetProperty(ref _incomingCallAnimationHeightRequest, value); }
        }

        private double _incomingCallAnimationWidthRequest;
        public double IncomingCallAnimationWidthRequest
        {
            get { return _incomingCallAnimationWidthRequest; }
            set { SetProperty(ref _incomingCallAnimationWidthRequest, value); }
        }

        private bool _isActivityIndicatorLayoutVisible;
        public bool IsActivityIndicatorLayoutVisible
        {
            get { return _isActivityIndicatorLayoutVisible; }
            set { SetProperty(ref _isActivityIndicatorLayoutVisible, value); }
        }

        private bool _isActivityIndicatorVisible;
        public bool IsActivityIndicatorVisible
        {
            get { return _isActivityIndicatorVisible; }
            set { SetProperty(ref _isActivityIndicatorVisible, value); }
        }

        /// <summary>
        /// Running is kept apart from visibility, so the indicator can stay on screen without
        /// spinning, or the reverse.
        /// </summary>
        private bool _isActivityIndicatorRunning;
        public bool IsActivityIndicatorRunning
        {
            get { return _isActivityIndicatorRunning; }
            set { SetProperty(ref _isActivityIndicatorRunning, value); }
        }

        private bool _isCallVideoVisible;
        public bool IsCallVideoVisible
        {
            get { return _isCallVideoVisible; }
            set { SetProperty(ref _isCallVideoVisible, value); }
        }

        private bool _isLayoutDigitalCameraVisible;
        public bool IsLayoutDigitalCameraVisible
        {
            get { return _isLayoutDigitalCameraVisible; }
            set { SetProperty(ref _isLayoutDigitalCameraVisible, value); }
        }

        /// <summary>
        /// Typed as object, so whatever the caller assigns is passed to bindings unchanged.
        /// </summary>
        private object _callVideoContent;
        public object CallVideoContent
        {
            get { return _callVideoContent; }
            set { SetProperty(ref _callVideoContent, value); }
        }

        /// <summary>
        /// Runs the base sizing first and then sets TitleSize, so the title size chosen here
        /// replaces any value the base call gave it.
        /// </summary>
        public void SetSize(double width, double height)
        {
            base.SetSize(width, height);
            // A tablet4_3 device gets the default big font size cast to int; any other device gets
            // 4% of the height, truncated. For example, a height of 750 gives 0.04 × 750 = 30, and
            // a height of 812 gives 32.48, stored as 32.
            TitleSize = ByMeLib.Constants.UIMeasure.DeviceType == DeviceType.tablet4_3 ? (int)UIMeasure.BigFontSize_Default : (int)(0.04 * height);
        }       
    }
}
