/*
 * Shows one output control, picked by uid, as a page with a level slider and an on/off icon, both
 * read from the Realm database. The constructor sets up the view model and close handling, adjusts
 * the layout for the device type, subscribes to Realm changes, sets the title and then builds the
 * icon. Whenever any output control is modified, SetupWidget reads this control's states again and
 * refreshes the icon colours and the slider. The top-bar close and the hardware back button share
 * one flag, so the page is removed and the model disposed at most once.
 */
using Widgets.SimpleSlider;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Widgets.BlurView;
using Widgets.CustomButton;
using Widgets.IconWidget.ViewModels;
using Widgets.IconWidget;
using Xamarin.Essentials;
using Comm.Common;
using ByMeLib;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.Helper;
using ByMeLib.Resx;
using Realms;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

using static ByMeLib.Constants.UIMeasure;
using ByMeLib.ExtensionsAndUtils;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.OutputControlDetails {
    public partial class OutputControlDetails : ByMeContentPage {
        private readonly OutputControlModel _model;
        private Realm _realm;
        private ICommand _closeCommand;
        /// <summary>
        /// Shared by the close command and OnBackButtonPressed; once false, later close or back
        /// requests do nothing.
        /// </summary>
        private bool _isCloseActionEnabled;
        private IconWidgetViewModel _onOffCmdIconViewModel;
        private IconWidgetView _onOffCmdIcon;
        /// <summary>
        /// Kept only so Dispose can end the Realm notifications.
        /// </summary>
        private readonly IDisposable _onOffSubscription;

        public OutputControlDetails(string uid) {
            _isCloseActionEnabled = true;
            try {
                InitializeComponent();
                NavigationPage.SetHasNavigationBar(this,false);

                _realm = ByMeRealmProvider.GetRealm();
                BindingContext = _model = new OutputControlModel(uid);

                InitializeVm();
                // Unhooks itself after the first click; a repeat close is also blocked by the
                // guard inside the close command.
                void OnCloseButton(object g, EventArgsButtonClicked r) {
                    _closeCommand?.Execute(null);
                    if (CloseButton != null) {
                        CloseButton.Clicked -= OnCloseButton;
                    }
                }
                CloseButton.Clicked += OnCloseButton;

                Slider.IsAnimationEnabled = false;
                // InitializeVm must run first: the mobile branch replaces the top-bar mask it set.
                if (ByMeLib.Constants.UIMeasure.DeviceType.IsLandscapeDevice()) {
                    AbsoluteLayout.SetLayoutFlags(PartialLayout,AbsoluteLayoutFlags.All);
                    AbsoluteLayout.SetLayoutFlags(PartialLine,AbsoluteLayoutFlags.All);
                    AbsoluteLayout.SetLayoutBounds(PartialLayout,Partial2);
                    AbsoluteLayout.SetLayoutBounds(PartialLine,PartialLine2);
                    PartialLine.Color = ByMeLib.Constants.Colors.GetMainColor();
                }
                else if (ByMeLib.Constants.UIMeasure.DeviceType == ByMeLib.DeviceType.mobile) {
                    AbsoluteLayout.SetLayoutFlags(PartialLayout,AbsoluteLayoutFlags.All);
                    AbsoluteLayout.SetLayoutBounds(PartialLayout,new Rectangle(1,0,1,1));
                    _model.TopBarVisibilityMask = "10010";
                    TopBar.Title = _model.OutputControl?.TryGetLocalizedName() ?? AppResources.ShutterDetailsDefaultTitle;
                }

                var query = _realm.GetOutputControls();
                var outputControl = _realm.GetOutputControlById(uid);
                // The subscription covers every output control, not just this one, so a change to
                // any of them refreshes this page.
                _onOffSubscription = query.SubscribeForNotifications(OutputControlsCallback);

                var state = outputControl?.States?.FirstOrDefault(x => "SFE_State_Value" == x.Sfetype);
                // String concatenation turns null parts into empty text, so a name "Light" with
                // state "40" gives "Light - 40%", and a missing state gives "Light - %".
                string title = outputControl?.TryGetLocalizedName() + " - " + state?.Value + "%";
                if (title != null && Languages.CurrentLanguage.TextInfo.IsRightToLeft) {
                    // Wraps the title in a right-to-left embedding and a pop-directional mark so
                    // it reads as one right-to-left run.
                    title = '\u202B' + title + '\u202C';
                }
                
                TitlePage.Text = title;

                //// icone on/off
                InitOnOffCmdIcon();             
                SetupWidget();
            } catch (Exception e) {Comm.Common.Utils.TraceException(e);}
        }

        private void OutputControlsCallback(IRealmCollection<SystemFunctionData> sender,ChangeSet changes,Exception error) {
            // Realm's first callback after subscribing has no change set; the constructor has
            // already filled the widgets. Insertions and deletions are ignored, and only
            // modifications refresh the page.
            if (changes is null) return;
            if (changes.ModifiedIndices.Any()) SetupWidget();
        }

        private void InitializeVm() {
            _model.TopBarVisibilityMask = "10000";
            _model.TopBarSVGLeftImage = "SS_home_close";
            // The same command serves the top-bar left button and CloseButton, through
            // _closeCommand.
            _closeCommand = _model.LeftButtonTopBarTapped = new Command(_ => {
                if (!_isCloseActionEnabled)
                    return;

                _model?.Dispose();
                _isCloseActionEnabled = false;
                Navigation.RemovePage(this);
            });
        }

        private void InitOnOffCmdIcon() {
            _onOffCmdIconViewModel = new IconWidgetViewModel(){IsOnOffCommand = true};
            _onOffCmdIcon = new IconWidgetView(){ViewModel = _onOffCmdIconViewModel};
            _onOffCmdIcon.TapCmd = new Command(_ => {
                _model.OnOffCmdIconTapped();
            });
            
            OnOffCmd.Children.Add(_onOffCmdIcon);
            // The icon and its view model must exist before any SetupWidget call, because
            // SetupOnOffIcon writes to both.
            SetupWidget();
        }

        private void SetupOnOffIcon() {
            var on = UIHelper.Yellow.ToSKColor();
            var off = UIHelper.IconGrayBackground.ToSKColor();

            var outputControl = _realm.GetOutputControlById(_model.Uid);
            // Takes the first state whose type contains "OnOff". "On" gives a black glyph on
            // yellow, any other value white on gray, and null leaves the colours unchanged.
            string value = outputControl?.States?.FirstOrDefault(x => x.Sfetype.Contains("OnOff"))?.Value;
            if (value != null) {
                if (value.Equals("On")) {
                    _onOffCmdIconViewModel.SvgColor = SKColors.Black;
                    _onOffCmdIconViewModel.BackgroundColor = on;
                }
                else {
                    _onOffCmdIconViewModel.SvgColor = SKColors.White;
                    _onOffCmdIconViewModel.BackgroundColor = off;
                }
            }

            _onOffCmdIcon.InvalidateSurface();
        }

        protected override bool OnBackButtonPressed() {
            if (_isCloseActionEnabled) {
                _isCloseActionEnabled = false;
                // Removal is queued on the main thread, while the model is disposed at once.
                MainThread.BeginInvokeOnMainThread(() => { Navigation.RemovePage(this); });
                _model?.Dispose();
            }
            // The removal is the back's whole work: the base handling would pop the page below too.
            return true;
        }

        protected override void OnSizeAllocated(double width,double height) {
            base.OnSizeAllocated(width,height);
            // Before the first layout pass Xamarin.Forms reports negative sizes, so the model's
            // size and the stroke width it gives are set only after real dimensions arrive.
            if (Width > 0 && Height > 0) {
                _model.SetSize(Width,Height);
                Slider.StrokeWidth = _model.StrokeSize;
            }
        }

        private void SetupWidget() {
            SetupOnOffIcon();
            // Reset first, so a missing or non-numeric value shows 0 rather than the previous
            // level.
            Slider.SetValue(0);
            var states = _realm.GetOutputControlById(_model.Uid)?.States;
            var value = states?.FirstOrDefault(s => s.Sfetype.Contains("Value"))?.Value;

            if (value != null) {
                // Keeps the first run of digits: "75%" sets 75, while "n/a" gives an empty match
                // and the slider stays at 0.
                string percentage = Regex.Match(value,@"\d+").Value;

                if (!"".Equals(percentage)) {
                    Slider.SetValue(double.Parse(percentage));
                }
            }
        }

        /// <summary>
        /// Releases the realm, the icon and the subscription; the model itself is disposed by the
        /// close paths.
        /// </summary>
        public override void Dispose() {
            _realm.TryDispose();
            _onOffCmdIcon.TryDispose();
            _onOffSubscription.TryDispose();
        }
    }
}
