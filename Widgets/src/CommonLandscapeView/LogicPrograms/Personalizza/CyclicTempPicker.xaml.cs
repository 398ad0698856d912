using System;
using System.Linq;
using System.Windows.Input;
using ByMeLib.Connections;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using Comm.Log;
using Widgets.CustomButton;
using Widgets.IconWidget.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static ByMeLib.Constants;

namespace Widgets.CommonLandscapeView.LogicPrograms.Personalizza
{
    /// <summary>
    /// Edits a cyclical logic program: the minutes its output stays on and then off, read from the
    /// program's cyclical state and sent back with its cyclical command on accept.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CyclicTempPicker : ByMeContentPage
    {
        private readonly ISystemFunction _program;
        private ViewModels.BaseViewModel _viewModel;
        private ICommand _acceptCommand;
        private ICommand _closeCommand;

        /// <summary>Raised once the new cycle has been sent.</summary>
        public event EventHandler OnAcceptClickedEventInvoked;

        public CyclicTempPicker(IconWidgetViewModel program)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            // The tile's model is a copy taken when its page opened: the program is read as stored now.
            using (var realm = ByMeRealmProvider.GetRealm())
                _program = realm.GetSystemFunctionDataByUid(program?.Model?.Uid)?.ToUnmanaged() as ISystemFunction;

            _closeCommand = new Command(() =>
            {
                Navigation.PopAsync();
                Dispose();
            });
            _acceptCommand = new Command(Send);
            _viewModel = new ViewModels.BaseViewModel
            {
                Title = program?.Title,
                TopBarVisibilityMask = "10011",
                TopBarSVGLeftImage = "SS_home_close",
                LeftButtonTopBarTapped = _closeCommand,
                TopBarSVGRightImage = "SS_home_confirm",
                RightButtonTopBarTapped = _acceptCommand
            };
            BindingContext = _viewModel;
            CloseButton.Clicked += CloseButton_Clicked;
            AcceptButton.Clicked += AcceptButton_Clicked;

            var cycle = ReadCycle(_program);
            OnTimePicker.Value = Math.Max(cycle.StartInMinutes, OnTimePicker.LowerBound);
            OffTimePicker.Value = Math.Max(cycle.EndInMinutes, OffTimePicker.LowerBound);
        }

        /// <summary>
        /// The cycle the program holds now; a program without one (or with a value that is not a
        /// cycle) reads as 0 and 0.
        /// </summary>
        public static CyclicProgrammingData ReadCycle(ISystemFunction program)
        {
            var value = program?.States?.FirstOrDefault(s => s.Sfetype == LogicProgramState.State_CyclicalProgram)?.Value;
            try
            {
                return string.IsNullOrEmpty(value) ? new CyclicProgrammingData() : CyclicProgrammingData.Parse(value) ?? new CyclicProgrammingData();
            }
            catch (Newtonsoft.Json.JsonException)
            {
                LogBroker.Instance.TraceError($"Cyclical program not readable: {value}");
                return new CyclicProgrammingData();
            }
        }

        private void Send()
        {
            var json = new CyclicProgrammingData((int)OnTimePicker.Value, (int)OffTimePicker.Value).ToJson();
            var command = _program?.Commands?.FirstOrDefault(c => c.Sfetype == LogicProgramCommand.Cmd_CyclicalProgram);
            if (command != null)
                ConnectionSetupService.Instance.SendCommand(json, command, _program.GatewayUid);
            else
                LogBroker.Instance.TraceDebug("Cannot send command: SFE_Cmd_CyclicalProgram is not available.");
            OnAcceptClickedEventInvoked?.Invoke(this, EventArgs.Empty);
            Dispose();
        }

        private void CloseButton_Clicked(object sender, EventArgsButtonClicked e) => _closeCommand.Execute(null);

        private void AcceptButton_Clicked(object sender, EventArgsButtonClicked e) => _acceptCommand.Execute(null);

        public override void Dispose()
        {
            CloseButton.Clicked -= CloseButton_Clicked;
            AcceptButton.Clicked -= AcceptButton_Clicked;
        }
    }
}
