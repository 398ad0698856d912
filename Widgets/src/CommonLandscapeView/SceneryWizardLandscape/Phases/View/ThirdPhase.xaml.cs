/*
 * Third step of a scenery wizard: a view where the user names the scenario through an entry
 * control passed in by the caller, and every text change writes the trimmed text into the parent
 * model. The constructor subscribes to the entry's events and Dispose removes the same handlers,
 * so the two lists must stay paired. ParentModel must be assigned before SetupBindings runs or any
 * text changes, because both read it. Layout values are worked out only once, on the first size
 * allocation with positive width and height, as guarded by the view model's IsSizeSetted flag.
 */
using System.Threading.Tasks;
using MainThread = Xamarin.Essentials.MainThread;
using ByMeLib;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Interfaces;
using Comm.Log;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.ViewModel;

namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ThirdPhase : ByMeContentView, ISceneryWizardPhase
    {
        private readonly bool _isModify;
        private readonly Widgets.ByMeEntry.CustomEntry _entry;
        private readonly ThirdPhaseViewModel _viewModel;
        /// <summary>
        /// Page count shown inside the title text, 5 unless the caller passes another value.
        /// </summary>
        private int _numberOfPages;
        
        /// <summary>
        /// Only created on MTS devices and null otherwise, which is why Dispose checks it before
        /// unsubscribing.
        /// </summary>
        private readonly TapGestureRecognizer _pageTap;
        public SceneryWizardModel ParentModel { get; set; }
        
        public int SceneryPhaseOrder { get; set; }

        public ThirdPhase(bool isModify, Widgets.ByMeEntry.CustomEntry entry, int numberOfPages = 5)
        {
            this.InitializeComponent();
            _entry = entry;
            this.SceneryPhaseOrder = 3;

            _numberOfPages = numberOfPages;
          
            _entry.OnNextItemAction += NameAction;
            _entry.TextChanged += TextChanged;
            _entry.Focused += OnNameEntryFocus;
            _entry.Unfocused += OnNameEntryUnfocus;
                

            // On MTS devices, a tap anywhere on the main layout re-applies immersive mode.
            if (Constants.UIMeasure.DeviceType.IsMts())
            {
                this._pageTap = new TapGestureRecognizer();
                this._pageTap.Tapped += PageTap_Tapped;
                this.MainLayout.GestureRecognizers.Add(this._pageTap);
            }

            _isModify = isModify;

            _viewModel = new ThirdPhaseViewModel();

            BindingContext = _viewModel;

            // The mts4 device type overrides the view model's title size with the large default
            // font size.
            if(Constants.UIMeasure.DeviceType == DeviceType.mts4)
            {
                _viewModel.TitleSize = (int)Constants.UIMeasure.LargeFontSize_Default;
            }

        }
        
        public void EnableEntry(bool enable)
        {
            // Marshalled to the main thread, so callers on any thread can toggle the entry.
            MainThread.BeginInvokeOnMainThread(() => _entry.IsEnabled = enable);
        }

        public void SetupBindings()
        {
            _entry.Text = this.ParentModel.ScenarioName;
        }
        
        private void OnNameEntryFocus(object sender, FocusEventArgs e)
        {
            // Blocks touch for one second after the entry gains focus. Because of
            // ConfigureAwait(false), EnableTouch may run off the main thread. An unfocus event
            // re-enables touch at once, so the block can end early.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                var sm = Xamarin.Forms.DependencyService.Get<ISystemManager>();
                sm?.DisableTouch();
                await Task.Delay(1000).ConfigureAwait(false);
                sm?.EnableTouch();
            });
        }
        
        private void OnNameEntryUnfocus(object sender, FocusEventArgs e)
        {
            var sm = Xamarin.Forms.DependencyService.Get<ISystemManager>();
            sm?.EnableTouch();
        }

        private void TextChanged(object sender, TextChangedEventArgs e)
        {
            // Leading and trailing spaces are trimmed, so text of only spaces is stored as an
            // empty string; null text stays null.
            this.ParentModel.ScenarioName = _entry.Text?.Trim();
        }

        private void NameAction(object sender, System.EventArgs e)
        {
            SetEntryStatus();
        }

        public void SetEntryStatus()
        {
            _entry.SetUnfocus();
            // An empty name counts as an error only when creating a scenario, and modify mode
            // clears the message. The check uses the untrimmed entry text, so text of spaces only
            // passes it.
            _entry.ErrorMessage = (!_isModify && string.IsNullOrEmpty(_entry.Text)) ? ByMeLib.Resx.AppResources.InsertNameBottomPlaceHolder : "";
            LogBroker.Instance.TraceDebug("#SCENERY# SetEntryStatus() " + _entry.ErrorMessage);
        }
        
        private void PageTap_Tapped(object sender, System.EventArgs e)
        {
            ByMeLibUtils.SetImmersiveMode();
        }
        
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            if (width > 0 && height > 0 && !_viewModel.IsSizeSetted)
            {
                _viewModel.SetSize(width, height);
                // The title is a yellow "3" followed by white parts: the first localized string,
                // the page count (5 by default), then the second localized string.
                _viewModel.TitleText = Constants.Colors.HtmlYellowFont("3") + Constants.Colors.HtmlWhiteFont(_viewModel?.LocalizedStrings["ThirdPhaseScenery_1"]) + Constants.Colors.HtmlWhiteFont(_numberOfPages.ToString()) + Constants.Colors.HtmlWhiteFont(_viewModel?.LocalizedStrings["ThirdPhaseScenery_2"]);
                _entry.Margin = new Thickness(0, _viewModel.TopMargin, 0, 0);

                // The mobile, mts7 and mts10 device types set the stack container's bounds to
                // (0.5, 0.5, 1, 1); other device types keep the layout defined in the XAML.
                if (Constants.UIMeasure.DeviceType == DeviceType.mobile)
                {
                    AbsoluteLayout.SetLayoutBounds(StackContainer,new Rectangle(0.5, 0.5, 1, 1));
                    MtsTitleLabel.Margin = new Thickness(0, _viewModel.Margin.Top * 0.96, 0, 0);
                }
                else if(Constants.UIMeasure.DeviceType == DeviceType.mts7 || Constants.UIMeasure.DeviceType == DeviceType.mts10)
                {
                    AbsoluteLayout.SetLayoutBounds(StackContainer, new Rectangle(0.5, 0.5, 1, 1));
                    MtsTitleLabel.FontSize = 28;
                    MtsTitleLabel.Margin = new Thickness(Constants.UIMeasure.HorizontalMarginGrid, 30, Constants.UIMeasure.HorizontalMarginGrid, 0);
                }
                
                    
            }
        }
        
        public override void Dispose()
        {
            // Removes exactly the four handlers that the constructor attached.
            _entry.OnNextItemAction -= NameAction;
            _entry.TextChanged -= TextChanged;
            _entry.Focused -= OnNameEntryFocus;
            _entry.Unfocused -= OnNameEntryUnfocus;
            
            if (_pageTap != null)
                _pageTap.Tapped -= PageTap_Tapped;
        }
    }
}
