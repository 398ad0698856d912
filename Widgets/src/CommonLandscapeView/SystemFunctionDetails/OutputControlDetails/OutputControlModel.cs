/*
 * View model for an output-control detail view. The constructor loads the output control's system
 * function data by uid from a Realm. SetSize turns the available width and height into slider,
 * margin and text dimensions for the current device type. OnOffCmdIconTapped sends a command that
 * flips the control's on/off state. Dispose releases the hosted audio control. Each bindable
 * property goes through SetProperty, so layout values appear only after SetSize has been called
 * with the view's size.
 */
using System;
using System.Linq;
using ByMeLib;
using ByMeLib.Connections;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using Realms;
using Widgets.CommonLandscapeView.Audio.Controls;
using Widgets.ViewModels;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.OutputControlDetails
{
    /// <summary>
    /// Implements IDisposable so that whoever owns this model can release CustomContentView through
    /// Dispose.
    /// </summary>
    public class OutputControlModel : BaseViewModel, IDisposable
    {
        private int _marginBottomText;
        private AudioControl _customContentView;
        private string _sourceTitle;
        private Thickness _marginSlider;
        private int _strokeSize;
        private int _widgetTextSize;
        private int _sliderWidth;
        private int _sliderHeight;
        private bool _isBlocked;

        public string Uid { get; set; }

        public SystemFunctionData OutputControl { get; set; }

        public string SourceTitle
        {
            get { return _sourceTitle; }
            set { SetProperty(ref _sourceTitle, value); }
        }

        public AudioControl CustomContentView
        {
            get { return _customContentView; }
            set { SetProperty(ref _customContentView, value); }
        }

        public int MarginBottomText
        {
            get { return _marginBottomText; }
            set { SetProperty(ref _marginBottomText, value); }
        }

        public Thickness MarginSlider
        {
            get { return _marginSlider; }
            set { SetProperty(ref _marginSlider, value); }
        }

        public int StrokeSize
        {
            get { return _strokeSize; }
            set { SetProperty(ref _strokeSize, value); }
        }

        public int WidgetTextSize
        {
            get { return _widgetTextSize; }
            set { SetProperty(ref _widgetTextSize, value); }
        }

        public int SliderWidth
        {
            get { return _sliderWidth; }
            set { SetProperty(ref _sliderWidth, value); }
        }

        public int SliderHeight
        {
            get { return _sliderHeight; }
            set { SetProperty(ref _sliderHeight, value); }
        }

        public bool IsBlocked
        {
            get { return _isBlocked; }
            set { SetProperty(ref _isBlocked, value); }
        }

        /// <summary>
        /// Declared with new, so it hides the base method: only calls made through an
        /// OutputControlModel reference run this body. It runs the base sizing first and then
        /// overwrites the fields it sets. Casts truncate, so on an mts7 with width 1000 and height
        /// 600 it gives Margin 21, SliderHeight 337 (from 337.2) and SliderWidth 42.
        /// </summary>
        public new void SetSize(double width, double height)
        {
            base.SetSize(width, height);

            switch (UIMeasure.DeviceType)
            {
                case DeviceType.mts4:
                case DeviceType.mts7:
                case DeviceType.mts10:
                    {
                        Margin = (int)(width * 0.021);
                        MarginRightGridDetails = (int)(width * 0.04);
                        MarginLeftGridDetails = (int)(width * 0.0685);
                        MarginSlider = new Thickness(0, 59.3, 0, 0);
                        HeaderHeight = (int)(height * 0.115);
                        SliderHeight = (int)(height * 0.562);
                        SliderWidth = (int)(width * 0.042);
                        WidgetTextSize = (int)(height * 0.037);
                        StrokeSize = 3;
                        break;
                    }
                case DeviceType.tablet4_3:
                    {
                        MarginGridDetails = (int)(width * 0.086);
                        MarginRightGridDetails = (int)(width * 0.061);
                        SliderWidth = (int)(width * 0.053);
                        SliderHeight = (int)(height * 0.585);
                        StrokeSize = 5;
                        WidgetTextSize = (int)(height * 0.037);
                        break;
                    }
                case DeviceType.tablet16_9:
                    {
                        MarginGridDetails = (int)(width * 0.074);
                        MarginRightGridDetails = (int)(width * 0.055);
                        SliderWidth = (int)(width * 0.0425);
                        SliderHeight = (int)(height * 0.601);
                        StrokeSize = 5;
                        WidgetTextSize = (int)(height * 0.037);
                        break;
                    }
                        
                // This branch leaves StrokeSize unset, so it keeps its previous value, which is 0
                // if it was never assigned.
                case DeviceType.mobile:
                    {
                        MarginGridDetails = (int)(width * 0.030);
                        MarginRightGridDetails = (int)(width * 0.030);
                        SliderWidth = (int)(width * 0.12); ;
                        SliderHeight = (int)(height * 0.45);
                        WidgetTextSize = (int)UIMeasure.SmallFontSize_Default;
                        break;
                    }
                // Any device type not matched above uses these proportions, and it leaves the
                // right margin at whatever base.SetSize or an earlier call left.
                default:
                    {
                        SliderHeight = (int)(height * 0.65);
                        SliderWidth = (int)(width * 0.05);
                        MarginGridDetails = (int)(width * 0.045);
                        WidgetTextSize = (int)(height * 0.037);
                        StrokeSize = 5;
                        break;
                    }
            }

            // Applied after the switch for every device type; a height of 600 gives
            // MarginBottomText 33 and FooterHeight 60.
            MarginBottomText = (int)(height * 0.055);
            FooterHeight = (int)(height * 0.1);

            // Every resize clears the blocked flag.
            IsBlocked = false;
        }

        /// <summary>
        /// Opens a Realm only for this single lookup and disposes it right away. OutputControl can
        /// come back null, so later code reaches it through null-conditional access.
        /// </summary>
        public OutputControlModel(string uid)
        {
            Uid = uid;

            Realm realm = ByMeRealmProvider.GetRealm();
            OutputControl = Queries.GetOutputControlById(realm, Uid);
            realm.TryDispose();
        }

        public void OnOffCmdIconTapped()
        {
            // Takes the first state whose Sfetype contains the substring "OnOff". The match is
            // case-sensitive, and its Value becomes the current on/off state.
            var stateOnOff = OutputControl?.States?.FirstOrDefault(x => x.Sfetype.Contains("OnOff"))?.Value;
            var commandOnOff = OutputControl?.Commands?.FirstOrDefault(x => x.Sfetype.Contains("OnOff"));

            // Nothing is sent if the state value or the matching command is missing.
            if(stateOnOff != null && commandOnOff != null)
            {
                // The new value is chosen by exact match: a current value of "On" sends "Off", and
                // any other value, including "Off" or an unexpected string, sends "On". The
                // command is routed to the control's gateway.
                ConnectionSetupService.Instance.SendCommand("On".Equals(stateOnOff)?"Off":"On", commandOnOff, OutputControl.GatewayUid);
            }
        }

        /// <summary>
        /// Releases only the audio control; OutputControl is left as it is.
        /// </summary>
        public void Dispose()
        {
            CustomContentView.TryDispose();
        }
    }
}
