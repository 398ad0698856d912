/*
 * Shows the logic programs and automations linked to one main logic program as pages of square
 * icons, and opens the matching editor when an icon is tapped. The constructor reads the main
 * program's program-id state and title from the Realm. It then collects every logic program and
 * automation whose program-id state has the same value, builds enough empty grids to hold them,
 * fills those grids in order and hands them to the scrolling list as its items. Each editor's
 * accept event pops that editor again. Both close paths call Dispose, which releases the icons,
 * their view models and the Realm, before popping this page.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.Resx;
using ByMeLib.Database;
using Realms;
using Widgets.CommonLandscapeView.LogicPrograms.Personalizza.EditPrograms.WeeklyProgramming;
using Widgets.CustomButton;
using Widgets.ViewModels;
using Xamarin.Essentials;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.LogicPrograms.Personalizza
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LogicProgramDetails : ByMeContentPage
    {
        /// <summary>
        /// Assigned by InitViewModel before any other constructor step reads it; carries the title,
        /// the top bar settings and the one-time size state.
        /// </summary>
        BaseViewModel _viewModel;
        readonly Realms.Realm _realm;
        /// <summary>
        /// Icons per grid page, rows times columns: 12 on mobile (4 by 3) and 6 otherwise (3 by 2).
        /// </summary>
        private readonly int _maxLpsPerGrid;
        /// <summary>
        /// One grid per page. InitGrids creates them, UpdateLpPages fills them, and Dispose walks
        /// them to release the icons.
        /// </summary>
        private readonly List<Grid> _grids;


        private readonly int _rows;

        private readonly int _cols;

        public LogicProgramDetails(string uid)
        {
            InitializeComponent();
            // Must run before the title is assigned below, because _viewModel is null until this
            // call.
            InitViewModel();

            if (Constants.UIMeasure.DeviceType == DeviceType.mobile)
            {
                _rows = 4;
                _cols = 3;
            }
            else
            {
                _rows = 3;
                _cols = 2;
            }
            _maxLpsPerGrid = _rows * _cols;

            if (Constants.DeviceInfoMobile.IsIOS)
            {
                BackgroundColor = UIHelper.DarkGray;
            }
            _realm = ByMeRealmProvider.GetRealm();

            _grids = new List<Grid>();

            // Null when the uid is not found or has no program-id state. In that case GetLinkedLps
            // matches the programs whose own program-id value is also null or missing.
            string? mainProgId = Queries.GetMainLps(_realm)
                .FirstOrDefault(x => x.Uid.Equals(uid))
                ?.States?.FirstOrDefault(x => "SFE_State_ProgramId".Equals(x.Sfetype))?.Value;

            var title = Queries.GetMainLps(_realm)
                .FirstOrDefault(x => x.Uid.Equals(uid))
                ?.TryGetLocalizedName();

            if (title != null && Languages.CurrentLanguage.TextInfo.IsRightToLeft)
            {
                // Wraps the title in the Unicode right-to-left embedding and
                // pop-directional-formatting characters, so it lays out right to left.
                title = '\u202B' + title + '\u202C';
            }
            Suggestion1.Text = _viewModel.Title = title;
            CloseButton.Clicked = OnClose;

            var lps = GetLinkedLps(mainProgId);

            // Must precede UpdateLpPages, which indexes into _grids by page number.
            InitGrids(lps);
            UpdateLpPages(lps);

            NavigationPage.SetHasNavigationBar(this, false);
            PartialLine.Color = Colors.GetMainColor();
        }

        private void InitGrids(List<SystemFunctionData> lps)
        {
            // Ceiling division. For example, 13 programs at 6 per grid gives 2 full pages plus 1
            // for the remainder, so 3 grids. No programs gives no grids.
            int pages = lps.Count / _maxLpsPerGrid;

            if (lps.Count % _maxLpsPerGrid > 0)
            {
                pages++;
            }

            for (int i = 0; i < pages; i++)
            {
                var grid = new Grid();
                
                for (int j = 0; j < _rows; j++)
                {
                    grid.RowDefinitions.Add(new RowDefinition {Height = UIMeasure.DynamicCellHeight});
                }
                for (int j = 0; j < _cols; j++)
                {
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = UIMeasure.DynamicCellWidth }); ;
                }
                _grids.Add(grid);
            }
        }


        private void UpdateLpPages(List<SystemFunctionData> lps)
        {
            for (int i = 0; i < lps.Count; i++)
            {
                var lp = lps[i];

                var icon = new IconWidgetView
                {
                    ViewModel = new IconWidgetViewModel(lp)
                    {
                        State = IconWidgetState.NotActive,
                        Shape = IconWidgetShape.Square,
                        SvgName = GetIcon(lp.Sstype),
                        Title = lp.TryGetLocalizedName(),
                        IsTrasparent = false
                    }
                };
                // lp and icon are declared inside the loop, so each command captures its own item.
                icon.TapCmd = new Command(_ =>
                    TapCommand(lp.Sstype, icon.ViewModel)
                );


                // Icons fill each grid row by row. On a 2-column tablet grid, i = 7 gives
                // target_grid 1, current_i 1, column 1, row 0.
                int current_i = i % _maxLpsPerGrid;
                int targetCol = current_i % _cols;

                int targetRow = current_i / _cols;
                int target_grid = i / _maxLpsPerGrid;

                var currentGrid = _grids[target_grid];
                currentGrid.Children.Add(icon, targetCol, targetRow);
                
                
            }

            ScrollableLpList.ItemsSource = _grids;
        }


        private List<SystemFunctionData> GetLinkedLps(string? mainProgId)
        {
            // Both queries are turned into lists before filtering, so the program-id comparison
            // runs in memory. Cyclical programs come first and automations are appended after
            // them, which sets the icon order.
            var cyclicalPrograms =  Queries.GetLogicPrograms(_realm).ToList().Where(x => x.States.FirstOrDefault(y => "SFE_State_ProgramId".Equals(y.Sfetype))?.Value == mainProgId).ToList();
            var automations = Queries.GetLpAutomations(_realm).ToList().Where(x => x.States.FirstOrDefault(y => "SFE_State_ProgramId".Equals(y.Sfetype))?.Value == mainProgId).ToList();

            cyclicalPrograms.AddRange(automations);
            return cyclicalPrograms;
        }

        private void InitViewModel()
        {
            _viewModel = new BaseViewModel
            {
                TopBarVisibilityMask = Constants.UIMeasure.DeviceType != DeviceType.mobile ? "10000" : "10010",
                LeftButtonTopBarTapped = new Command(async () =>
                {
                    // Releases the icons and the Realm before leaving, the same as OnClose.
                    Dispose();
                    await Navigation.PopAsync();
                }),
                TopBarSVGLeftImage = "SS_home_close"
            };
            this.BindingContext = _viewModel;
        }

        private async void OnClose(object sender, EventArgs e)
        {
            Dispose();
            await Navigation.PopAsync();
        }

        /// <summary>
        /// Types not listed here do nothing. The cyclical picker receives the whole view model,
        /// while both programming editors receive only the Uid of the model as IPlantObject, along
        /// with periodic or weekly mode.
        /// </summary>
        private void TapCommand(string ssType, IconWidgetViewModel m)
        {
            switch (ssType)
            {
                case "SS_LogicProgram_CyclicalProgram":
                {
                    CyclicTempPicker picker = new CyclicTempPicker(m);
                    // When the user accepts in the picker, the top page is popped, which returns
                    // to this list.
                    picker.OnAcceptClickedEventInvoked += OnNextPageSignalInvoked;
                    Navigation.TryPushAsync(picker);
                    return;
                }
                case "SS_Automation_TimerPeriodic":
                case "SS_LogicProgram_PeriodicProgram":
                {
                    LogicProgramProgramming lps = new LogicProgramProgramming(((IPlantObject)m.Model)?.Uid,
                        LogicProgramType.Periodic);
                    lps.OnAcceptClickedEventInvoked += OnNextPageSignalInvoked;
                    Navigation.TryPushAsync(lps);
                    break;
                }
                case "SS_Automation_TimerWeekly":
                case "SS_LogicProgram_WeekProgram":
                {
                    LogicProgramProgramming lps = new LogicProgramProgramming(((IPlantObject)m.Model)?.Uid,
                        LogicProgramType.Weekly);
                    lps.OnAcceptClickedEventInvoked += OnNextPageSignalInvoked;
                    Navigation.TryPushAsync(lps);
                    break;
                }
            } 

        }

        private void OnNextPageSignalInvoked(object sender, EventArgs e)
        {
            // Whichever thread raises the event, the pop is posted to the main thread, where
            // navigation runs.
            MainThread.BeginInvokeOnMainThread(async () => { await Navigation.PopAsync(); });
        }



        private string GetIcon(string sstype)
        {
            if ("SS_LogicProgram_CyclicalProgram".Equals(sstype))
            {
                return "SS_programmi_ciclico";
            }

            if ("SS_LogicProgram_PeriodicProgram".Equals(sstype) || "SS_Automation_TimerPeriodic".Equals(sstype))
            {
                return "SS_programmi_periodico";
            }

            if ("SS_LogicProgram_WeekProgram".Equals(sstype) || "SS_Automation_TimerWeekly".Equals(sstype)) return "SS_programmi_settimanale";

            // Any other type leaves the icon with a null SvgName.
            return null!;
        }


        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // IsSizeSetted limits this layout to the first call that reports a real, non-zero
            // size. Later size changes leave the padding and margin as they are.
            if (this.Width > 0 && this.Height > 0 && !_viewModel.IsSizeSetted)
            {
                _viewModel.SetSize(Width, Height);

                if (UIMeasure.DeviceType == DeviceType.mobile)
                {
                    AbsoluteLayout.SetLayoutBounds(slContainer, new Rectangle(0, 0, 1, 1));
                    AbsoluteLayout.SetLayoutFlags(slContainer, AbsoluteLayoutFlags.All);
                    // Margin is 2% of the width, for example 8 for a 400-wide page.
                    _viewModel.Margin = (int)(0.02 * width);
                    Suggestion1.VerticalOptions = LayoutOptions.CenterAndExpand;
                    Suggestion1.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    foreach (var grid in _grids)
                    {
                        // Left padding is 2% and right padding 3% of the width. The vertical
                        // padding is zero.
                        grid.Padding = new Thickness(width * 0.02, 0, width * 0.03, 0);
                    }
                }
                else
                {
                    foreach (var grid in _grids)
                    {
                        grid.Padding = new Thickness(width * 0.02, 0, width * 0.03, 0);
                    }
                }
            }
        }

        public override void Dispose()
        {
            // Detaches the close handler so the button no longer points at this page.
            CloseButton.Clicked -= OnClose;
            foreach (var grid in _grids)
            {
                // Every child is cast to IconWidgetView, because UpdateLpPages adds only icons to
                // these grids.
                foreach (IconWidgetView w in grid!.Children)
                {
                    w?.ViewModel?.TryDispose();
                    w.TryDispose();
                }
            }
            // Releases the Realm taken in the constructor, so nothing on this page may query it
            // afterwards.
            _realm.TryDispose();
        }
    }
}
