/*
 * Shows a page that lists the monitored electricity lines and each line's current active power in
 * kW, kept live by a Realm change subscription. The constructor opens a realm, wires the close
 * command and builds the layout, then subscribes to the one-phase and three-phase energy-measure
 * system functions. It also sends a "Start" command to every electricity-measure function that
 * offers the timed dynamic mode. Each Realm notification flows through Callback into
 * CreateOrUpdateList, which adds or refreshes rows in the observable source bound to the list.
 * Closing, by button, top bar or hardware back, pops the page and calls Dispose, which releases
 * the realm, subscriptions and timers.
 */
namespace Widgets.CommonLandscapeView.Energy;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using Realms;
using ByMeLib;
using ByMeLib.Connections;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.Helper;
using ByMeLib.Interfaces;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using ByMeLib.Services;
using Comm;
using Comm.Backend;
using Comm.Log;
using CustomButton;
using Device = Xamarin.Forms.Device;
using DeviceType = ByMeLib.DeviceType;
using Color = Xamarin.Forms.Color;
using Rectangle = Xamarin.Forms.Rectangle;
using TopBar;
using Widgets.ViewModels;
using Xamarin.Auth;
using Xamarin.Essentials;
using Xamarin.Forms;
using Widgets.ByMeListWidget.ByMeRowWidget;
using Widgets.ByMeListWidget;
using Widgets.ByMeListWidget.ByMeRowWidget.EnergyRow;
using Widgets.CommonLandscapeView.Energy.PersonalizzaEnergy.HistoricalData;
using Widgets.Common;
using System.Reactive.Linq;

/// <summary>
///     The MonitoredLines content page.
/// </summary>
public sealed class MonitoredLines : ByMeContentPage
{
    /// <summary>
    /// Realm owned by this page for its whole life; it backs the queries and the live subscription
    /// and is released in Dispose.
    /// </summary>
    private readonly Realm _realm;
    /// <summary>
    /// Notification token returned by SubscribeForNotifications; disposing it stops further
    /// Callback invocations.
    /// </summary>
    private readonly IDisposable _subscription;
    private ByMeList _monitoredLinesList;
    /// <summary>
    /// Rows shown by the list, keyed by Idsf; CreateOrUpdateList only adds or updates entries here
    /// and never removes them.
    /// </summary>
    private readonly ObservableCollection<RowModel> _monitoredLinesListSource;
    private SvgFullSizeIcon _bottomLeftIcon;
    private Label _bottomLeftIconText;
    private TopBar _topBar;
    private readonly BaseViewModel _viewModel;
    private ICommand _closeCommand;
    private CloseButton _closeButton;
    private AbsoluteLayout _absoluteLayout;
    /// <summary>
    /// Latched to true on the first close so repeated taps or back presses cannot pop the page
    /// twice.
    /// </summary>
    private bool _isCloseButtonClicked;
    /// <summary>
    /// Pending one-second subscription that re-enables the historical data button; null when no
    /// re-enable is scheduled.
    /// </summary>
    private IDisposable _clickEnablerDisposable;
    /// <summary>
    /// Gate for the historical data button: false from a click until the ClickEnabler timer fires,
    /// so clicks in that window are ignored.
    /// </summary>
    private bool _isClickable;
    private SpinnerView _spinnerIndicator;
    /// <summary>
    /// Delay subscription used only on MTS devices to push the historical page after the spinner
    /// shows; replaced on each such click.
    /// </summary>
    private IDisposable _timer;
    public MonitoredLines()
    {
        // Starts clickable so the first tap on the historical data icon is handled.
        this._isClickable = true;
        NavigationPage.SetHasNavigationBar(this, false);
        BindingContext             = _viewModel = new BaseViewModel();
        this._viewModel.Title      = AppResources.EnergyAggregatorTitle;
        // The realm must exist before InitLayout, because CreateHistoricalDataIcon queries it to
        // decide whether the icon is shown.
        this._realm                = ByMeRealmProvider.GetRealm();
        IQueryable<SystemFunctionData> energyQuery = Queries.GetEnergySystemFunctions(this._realm);
        // The source must be created before InitLayout, which assigns it as the list's
        // ItemsSource.
        this._monitoredLinesListSource = new ObservableCollection<RowModel>();
        // Commands are set before the layout because InizializeTopBar reads _closeCommand when it
        // builds the top bar; reversing these calls would leave the top bar without a close
        // action.
        this.SetCommands();
        this.InitLayout();
        // The subscription is made after the list source exists; Realm delivers a first
        // notification with a null change set, which CreateOrUpdateList treats as the initial fill
        // and uses to add one row per function.
        this._subscription = energyQuery.Where(sf => sf.Sstype == "SS_Energy_Measure1P" || sf.Sstype == "SS_Energy_Measure3P").SubscribeForNotifications(this.Callback);
        Queries.GetElectricityMeasureSystemFunctions(this._realm).ToList().ForEach(element =>
        {
            if (element == null)
            {
                return;
            }

            // The background send below works on the ToUnmanaged result rather than the live Realm
            // object, which is bound to the thread that read it.
            SystemFunctionData unmanagedElement = (SystemFunctionData)element.ToUnmanaged();
            ActionCommand command = unmanagedElement.Commands.FirstOrDefault(sf => "SFE_Cmd_TimedDynamicMode".Equals(sf.Sfetype));
            // Functions without the timed dynamic mode command are skipped; the send runs off the
            // UI thread and its result is not awaited.
            if(command != null)
            {
                Task.Run(() => ConnectionSetupService.Instance.SendCommand("Start", command, unmanagedElement.UuidGateway));
            }
        });
    }

    private void SetCommands()
    {
        // The command is shared by the top bar, the close button and the hardware back button, so
        // every close path goes through the same guard.
        this._closeCommand = new Command(async () =>
        {
            if (!this._isCloseButtonClicked)
            {
                this._isCloseButtonClicked = true;
                // ConfigureAwait(true) resumes on the UI thread so Dispose, which detaches control
                // handlers, runs where the controls live.
                await this.Navigation.PopAsync().ConfigureAwait(true);
                this.Dispose();
            }
        });
    }

    private void InitLayout()
    {
        // The historical data icon is added before the list so it sits earlier in the children,
        // below the later-added controls in drawing order.
        this._absoluteLayout = new AbsoluteLayout { BackgroundColor = UIHelper.DarkGray };
        this.CreateHistoricalDataIcon();
        this._monitoredLinesList = new ByMeList();
        this._absoluteLayout.Children.Add(this._monitoredLinesList);
        // ItemsSource is assigned on the main thread; rows added before that are still shown
        // because the collection object is the same.
        MainThread.BeginInvokeOnMainThread(
            () => this._monitoredLinesList.ItemsSource = this._monitoredLinesListSource);
        this.CreateCloseButton();
        // MTS devices get no top bar; on them the close button is the only on-screen close
        // control.
        if (!UIMeasure.DeviceType.IsMts())
        {
            this.InizializeTopBar();
        }

        // The spinner is created but not added here; the MTS branch of SvgButton_OnClicked adds it
        // only when needed, sized to fill the page.
        this._spinnerIndicator = new SpinnerView();
        AbsoluteLayout.SetLayoutBounds(this._spinnerIndicator, new Rectangle(0, 0, 1, 1));
        AbsoluteLayout.SetLayoutFlags(this._spinnerIndicator, AbsoluteLayoutFlags.All);
        this.Content = this._absoluteLayout;
    }

    private void CreateHistoricalDataIcon()
    {
        // The icon and its label are created only when telemetry energy functions exist, so both
        // fields stay null otherwise and later code checks for that.
        if (Queries.GetTelemetryEnergyMeasureSystemFunctions(this._realm).Any())
        {
            this._bottomLeftIcon = new SvgFullSizeIcon { Image = "SS_energy_DatiStorici" };
            this._bottomLeftIcon.Clicked += this.SvgButton_OnClicked;
            this._bottomLeftIconText = new Label
                                       {
                                               Text                 = AppResources.DatiStoriciTitleIcon,
                                               HorizontalTextAlignment = TextAlignment.Center,
                                               TextColor               = Color.White
                                       };
            this._absoluteLayout.Children.Add(this._bottomLeftIcon);
            this._absoluteLayout.Children.Add(this._bottomLeftIconText);
        }
    }

    private void CreateCloseButton()
    {
        this._closeButton = new CloseButton
                           {
                                   Style = UIHelper.PoupUpButtonStyle
                           };

        // Button size follows the view model's BottomButtonHeight and BottomButtonWidth through
        // bindings, since the page's BindingContext is the view model.
        this._closeButton.SetBinding(VisualElement.HeightRequestProperty, "BottomButtonHeight");
        this._closeButton.SetBinding(VisualElement.WidthRequestProperty, "BottomButtonWidth");
        // X and Y are proportional with auto size, so (0, 1) pins the button to the bottom-left
        // corner whatever its size.
        AbsoluteLayout.SetLayoutBounds(
                                       this._closeButton,
                                       new Rectangle(0, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
        AbsoluteLayout.SetLayoutFlags(this._closeButton, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.YProportional);
        this._closeButton.Clicked += this.CloseButton_Clicked;
        this._absoluteLayout.Children.Add(this._closeButton);
    }

    private void InizializeTopBar()
    {
        this._topBar = new TopBar
                      {
                              BindingContext       = this._viewModel,
                              LeftButtonTappedCommand = this._closeCommand,
                              SVGLeftImage         = "SS_home_close",
                              VisibilityMask       = "11000",
                              MainColorMobile      = this._viewModel.MainColor
                      };
        EnergyUtils.AddExportDataIcon(this._topBar);
        // The bar takes 16% of the height on mobile and 12.2% on other devices, with all bounds
        // proportional so it scales with the page.
        if (UIMeasure.DeviceType == DeviceType.mobile)
        {
            AbsoluteLayout.SetLayoutBounds(
                                           this._topBar,
                                           new Rectangle(0, 0, 1, 0.16));
            this._absoluteLayout.BackgroundColor = UIHelper.DarkGray;
        }
        else
        {
            AbsoluteLayout.SetLayoutBounds(
                                           this._topBar,
                                           new Rectangle(0, 0, 1, 0.122));
        }

        AbsoluteLayout.SetLayoutFlags(this._topBar, AbsoluteLayoutFlags.All);
        this._absoluteLayout.Children.Add(this._topBar);
    }

    private void SvgButton_OnClicked(object sender, EventArgs e)
    {
        // While the gate is closed the click is ignored entirely, which stops a double tap from
        // pushing two historical pages.
        if (this._isClickable)
        {
            // The gate is closed before navigating so it is already shut if a second click arrives
            // while the push is starting.
            this.ClickEnabler();
            // The image name is checked so the handler acts only for the historical data icon, the
            // one control it is attached to here.
            if (((SvgButton)sender).Image == "SS_energy_DatiStorici")
            {
                // Telemetry preloading is started before navigation for every device type.
                HistoricalDataPageVm.PreloadTelemetryData(EnergyCategory.Electricity);
                if (UIMeasure.DeviceType == DeviceType.mobile)
                {
                    // Mobile uses the portrait variant of the historical page and returns without
                    // the spinner or delay.
                    _ = this.Navigation.TryPushAsync(
                                                    new HistoricalDataPortraitPage(
                                                                                   EnergyCategory.Electricity));
                    return;
                }

                if (UIMeasure.DeviceType.IsMts())
                {
                    // Removing then re-adding the spinner moves it to the end of the children, so
                    // it draws above the list, icon and close button even on repeated clicks.
                    this._absoluteLayout.Children.Remove(this._spinnerIndicator);
                    this._absoluteLayout.Children.Add(this._spinnerIndicator);
                    this._spinnerIndicator.IsVisible = true;
                    // Any earlier pending delay is dropped so only the latest click pushes a page.
                    this._timer.TryDispose();
                    // The push waits 500 ms so the spinner can render; the timer fires on a
                    // background thread, hence the hop to the main thread before navigating.
                    this._timer = Observable
                                 .Timer(TimeSpan.FromMilliseconds(500))
                                 .Subscribe(_=>
                                  {
                                      MainThread.BeginInvokeOnMainThread(() =>
                                      {
                                          this.Navigation.TryPushAsync(new HistoricalDataPage(EnergyCategory.Electricity));
                                      });
                                  });
                    return;
                }

                // Tablets, iPad and other non-mobile, non-MTS devices push the historical page at
                // once.
                this.Navigation.TryPushAsync(new HistoricalDataPage(EnergyCategory.Electricity));
            }
        }
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Hides the spinner when the page is shown again, for example after returning from the
        // historical page on MTS.
        this._spinnerIndicator.IsVisible = false;
    }

    protected override bool OnBackButtonPressed()
    {
        // Back is routed through the close command so it pops and disposes the page like the other
        // close paths.
        this._closeCommand?.Execute(null);
        // Returning true tells the platform the back press was handled, so it does not also pop
        // the page itself.
        return true;
    }

    private void CloseButton_Clicked(object sender, EventArgsButtonClicked e) => this._closeCommand?.Execute(null);

    private void ClickEnabler()
    {
        this._isClickable = false;
        // Only one re-enable timer is kept at a time; if one is already pending it is left running
        // rather than restarted.
        if (this._clickEnablerDisposable == null)
        {
            // The action reopens the gate and tears down its own subscription, so the one-second
            // interval fires effectively once.
            Action clickEnablerAction = () =>
            {
                LogBroker.Instance.TraceDebug("Enabled click on historical data button");
                this._isClickable = true;
                this._clickEnablerDisposable.TryDispose();
                this._clickEnablerDisposable = null;
            };
            IObservable<long> observable = Observable.Interval(TimeSpan.FromMilliseconds(1000));
            // Interval ticks every second until disposed; the first tick hands the action to the
            // thread pool, which disposes the subscription and clears the field.
            this._clickEnablerDisposable = observable.Subscribe(_ => { Task.Run(clickEnablerAction); });
        }
    }

    private void SendHistoricalData()
    {
        Task.Run(async () =>
                 {
                     var             client          = new HttpServices();
                     string          plantUid        = DataManager.Instance.MainPlantUid;
                     string          serialNumber    = DependencyService.Get<IDeviceInfoManager>().GetSerialNumber();
                     Response        result          = await client.PostAsync("", Endpoint.SendHistoricalData(plantUid, serialNumber), nameof(this.SendHistoricalData)).ConfigureAwait(false);
                     if (result.StatusCode == HttpStatusCode.OK)
                     {
                         this.OpenResultPopup(AppResources.SuccessExportHistoricalDataTitle, AppResources.SuccessExportHistoricalDataText);
                     }
                     else
                     {
                         this.OpenResultPopup(AppResources.FailedExportHistoricalDataTitle, AppResources.FailedExportHistoricalDataText);
                     }

                     result.TryDispose();
                 });
    }

    private void OpenResultPopup(string title, string subtitle)
    {
        ExportHistoricalData popUp = null;
        Command command = new Command(() =>
         {
             popUp.TryDispose();
             this.Navigation.RemovePage(popUp);
         });
        popUp = new ExportHistoricalData(command, null)
                {
                        AcceptButtonVisible = false,
                        IsAutoClosingEnabled = false,
                        IsBlurredBackground = true,
                        IsBlurredBgCached = false,
                        SetImmersiveModeOnDisappear = true,
                        PopUpTitle          = title,
                        PopUpText           = subtitle
        };
        MainThread.BeginInvokeOnMainThread(() =>
         {
             _ = this.Navigation.TryPushAsync(popUp);
         });
    }

    private void Callback(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error)
    {
        // Notifications carrying an error are ignored, leaving the current rows as they are.
        if (error != null)
        {
            return;
        }

        // A null change set marks the first notification, so update is false and every function
        // gets a new row; later notifications pass true and refresh existing rows.
        this.CreateOrUpdateList(sender, changes != null);
    }

    private void CreateOrUpdateList(IRealmCollection<SystemFunctionData> sender, bool update = false)
    {
        // The collection is copied to a list once so the loop indexes a stable snapshot.
        List<SystemFunctionData> systemFunctions = sender.ToList();

        for (int i = 0; i < systemFunctions.Count; i++)
        {
            // Only functions that expose a global active power consumption state get a row; the
            // others are skipped.
            StateSFData activePowerConsumptionState = systemFunctions[i].States.FirstOrDefault(s => s.Sfetype == "SFE_State_GlobalActivePowerConsumption");
            if (activePowerConsumptionState != null)
            {
                // The state value is parsed with the invariant culture and converted from watts to
                // kW, rounded to three decimals; for example "1234" becomes 1.234. If parsing
                // fails, value keeps its default of 0.
                if (decimal.TryParse(activePowerConsumptionState.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal value))
                {
                    value = decimal.Round(value / new decimal(1000), 3);
                }

                // Rows are matched to functions by Idsf, the same key AddRow stores.
                RowModel row = this._monitoredLinesListSource.FirstOrDefault(rowModel => rowModel.Idsf == systemFunctions[i].Idsf);
                // On an update the existing row's name and power text are replaced; a function
                // with no row yet, such as one that just appeared, falls through to AddRow.
                if (update && row != null)
                {
                    row.MainText = new List<(string, Color)> { (systemFunctions[i].Name, Color.White) };
                    row.RightRowValue = new List<(string, Color)>
                                        {
                                                ($"{value.ToString(CultureInfo.CurrentCulture)} {AppResources.kWText}", Color.LightGray)
                                        };
                }
                else
                {
                    this.AddRow(systemFunctions[i].Idsf, systemFunctions[i].Name, value);
                }
            }
        }
    }

    private void AddRow(int idsf, string sfName, decimal value)
    {
        // Each new row carries the function name, a fixed "monitored lines" description, a
        // power-out icon and the kW value formatted with the current culture.
        this._monitoredLinesListSource.Add(new EnergyRowModel
                                           {
                                                   Idsf = idsf,
                                                   MainText = new List<(string, Color)>
                                                              {
                                                                      (sfName, Color.White)
                                                              },
                                                   Description = new List<(string, Color)>
                                                                 {
                                                                         (AppResources.MonitoredLines, Color.White)
                                                                 },
                                                   LeftIconImage = "SS_Sensor_Power_OUT",
                                                   RightRowValue = new List<(string, Color)>
                                                                   {
                                                                           ($"{value.ToString(CultureInfo.CurrentCulture)} {AppResources.kWText}", Color.LightGray)
                                                                   }
                                           });
    }

    private void SetLayout(double width, double height)
    {

        // Bounds are chosen per device type; any type without a case here keeps whatever bounds
        // were set earlier.
        switch (UIMeasure.DeviceType)
        {
            case DeviceType.mobile:
                // Mobile bounds are fractions of the page size, positioning the icon near the
                // lower left at 84% of the height.
                this._bottomLeftIcon.TrySetLayoutBoundsInAbsoluteLayoutAsPercentage(
                                                                                    width,
                                                                                    height,
                                                                                    0.128,                        //x
                                                                                    0.84,                         //y
                                                                                    0.13,                         //width
                                                                                    0.073);                      //height

                this._bottomLeftIconText.TrySetFontSize(12);
                this._bottomLeftIconText.TrySetLayoutBoundsInAbsoluteLayoutAsPercentage(
                                                                                       width,
                                                                                       height,
                                                                                       0.07,                                //x
                                                                                       0.92,                                //y
                                                                                       0.25,                                //width
                                                                                       0.05);

                // The list starts just below the header, at HeaderHeight divided by the page
                // height; for example a 128 header on an 800 high page gives 0.16, and the list
                // then fills 62% of the height.
                this._monitoredLinesList.TrySetLayoutBoundsInAbsoluteLayoutAsPercentage(
                                                                                        width,
                                                                                        height,
                                                                                        0,
                                                                                        UIMeasure.HeaderHeight / height,
                                                                                        1,
                                                                                        0.62);
                break;

            case DeviceType.Desktop:
            case DeviceType.Mts:
                if (this._bottomLeftIcon != null)
                {
                    // Desktop and MTS use fixed device-independent coordinates for the icon and
                    // its label instead of proportions.
                    AbsoluteLayout.SetLayoutBounds(this._bottomLeftIcon, new Rectangle(104, 416, 68, 68));
                }

                if (this._bottomLeftIconText != null)
                {
                    this._bottomLeftIconText.FontSize = UIMeasure.MediumFontSize_Default;
                    AbsoluteLayout.SetLayoutBounds(this._bottomLeftIconText, new Rectangle(68, 483, 140, 40));
                }

                if (this._monitoredLinesList != null)
                {
                    // With all flags proportional, x and y of 1 right- and bottom-align the list,
                    // giving it the right 70% of the width and the height below the header; for
                    // example a 90 header on a 600 high page gives a height of 0.85.
                    AbsoluteLayout.SetLayoutBounds(
                                                   this._monitoredLinesList,
                                                   new Rectangle(1, 1, 0.7, 1 - (UIMeasure.HeaderHeight / height)));
                    AbsoluteLayout.SetLayoutFlags(
                                                  this._monitoredLinesList,
                                                  AbsoluteLayoutFlags.All);
                }

                break;

            case DeviceType.tablet4_3:
            case DeviceType.tablet16_9:
                if (this._bottomLeftIcon != null)
                {
                    // Tablet bounds are fractions of the page size, placing the icon above its
                    // label at the lower left.
                    this._bottomLeftIcon.SetLayoutBoundsInAbsoluteLayoutAsPercentage(
                                                                                     width,
                                                                                     height,
                                                                                     0.09,                         //x
                                                                                     0.663,                        //y
                                                                                     0.07,                         //width
                                                                                     0.117);                      //height
                }

                if (this._bottomLeftIconText != null)
                {
                    this._bottomLeftIconText.FontSize = UIMeasure.SmallFontSize_Default;
                    this._bottomLeftIconText.SetLayoutBoundsInAbsoluteLayoutAsPercentage(
                                                                                         width,
                                                                                         height,
                                                                                         0.038,                      //x
                                                                                         0.796,                      //y
                                                                                         0.175,                      //width
                                                                                         0.083);
                }

                if (this._monitoredLinesList != null)
                {
                    AbsoluteLayout.SetLayoutBounds(
                                                   this._monitoredLinesList,
                                                   new Rectangle(1, 1, 0.7, 1 - (UIMeasure.HeaderHeight / height)));
                    AbsoluteLayout.SetLayoutFlags(
                                                  this._monitoredLinesList,
                                                  AbsoluteLayoutFlags.All);
                }

                break;

            case DeviceType.iPad:
                // The iPad values are shifted left by this offset; for example the icon x becomes
                // 0.103 - 0.04 = 0.063.
                double diff = -0.04;
                this._bottomLeftIcon.TrySetLayoutBoundsInAbsoluteLayoutAsPercentage(
                                                                                    width,
                                                                                    height,
                                                                                    0.103 + diff,
                                                                                    0.715,
                                                                                    0.070,
                                                                                    0.090);

                this._bottomLeftIconText.TrySetFontSize(UIMeasure.SmallFontSize_Default);

                this._bottomLeftIconText.TrySetLayoutBoundsInAbsoluteLayoutAsPercentage(
                                                                                        width,
                                                                                        height,
                                                                                        0.069 + diff,
                                                                                        0.833,
                                                                                        0.137,
                                                                                        0.094);

                if (this._monitoredLinesList != null)
                {
                    AbsoluteLayout.SetLayoutBounds(
                                                   this._monitoredLinesList,
                                                   new Rectangle(1, 1, 0.7, 1 - (UIMeasure.HeaderHeight / height)));
                    AbsoluteLayout.SetLayoutFlags(
                                                  this._monitoredLinesList,
                                                  AbsoluteLayoutFlags.All);
                }

                break;

            case DeviceType.SonyxperiaaT3:
                // The same shift with a smaller offset for this device; the icon x becomes 0.101 -
                // 0.02 = 0.081.
                double diffsony = -0.02;
                this._bottomLeftIcon.TrySetLayoutBoundsInAbsoluteLayoutAsPercentage(
                                                                                    width,
                                                                                    height,
                                                                                    0.101 + diffsony,
                                                                                    0.715,
                                                                                    0.056,
                                                                                    0.1);

                this._bottomLeftIconText.TrySetFontSize(UIMeasure.SmallFontSize_Default);
                this._bottomLeftIconText.TrySetLayoutBoundsInAbsoluteLayoutAsPercentage(
                                                                                        width,
                                                                                        height,
                                                                                        0.074 + diffsony,
                                                                                        0.832,
                                                                                        0.11,
                                                                                        0.055);

                if (this._monitoredLinesList != null)
                {
                    AbsoluteLayout.SetLayoutBounds(
                                                   this._monitoredLinesList,
                                                   new Rectangle(1, 1, 0.7, 1 - (UIMeasure.HeaderHeight / height)));
                    AbsoluteLayout.SetLayoutFlags(
                                                  this._monitoredLinesList,
                                                  AbsoluteLayoutFlags.All);
                }

                break;
        }
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        // Layout is skipped for zero or negative sizes, which would otherwise make HeaderHeight /
        // height infinite or negative.
        if (width <= 0 || height <= 0)
        {
            return;
        }

        // The view model is sized first so bindings that depend on it, like the close button size,
        // match the new dimensions before the bounds are set.
        this._viewModel.SetSize(width, height);
        this.SetLayout(width, height);
    }

    public override void Dispose()
    {
        // Cancels any pending MTS navigation delay so it cannot push a page after the page is
        // closed.
        this._timer.TryDispose();
        // Handlers are detached only where the controls were created, since the icon exists only
        // when telemetry functions were found.
        if (this._bottomLeftIcon != null)
        {
            this._bottomLeftIcon.Clicked -= this.SvgButton_OnClicked;
        }

        if (this._closeButton != null)
        {
            this._closeButton.Clicked -= this.CloseButton_Clicked;
        }

        // Releases the realm, the change subscription and any pending click re-enable timer owned
        // by this page.
        this._realm.TryDispose();
        this._subscription.TryDispose();
        this._clickEnablerDisposable.TryDispose();
        Utils.FastCellCache?.FlushAllCaches();
    }
}
