/*
 * Weekly or periodic programming screen for one logic program or automation. The constructor loads
 * the function, builds two separate programming data objects from its current program state, one
 * kept as a backup and one to edit, and fills the grid. Tapping a pie opens EditDailyLpProgramming
 * on a clone of that pie. The intervals returned when that page closes are merged through
 * UpdateProgramming. Accept sends the programming to the gateway only if some day differs from the
 * backup, then removes the page and raises OnAcceptClickedEventInvoked.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Widgets.DragAndDropElements;
using static ByMeLib.Constants;
using System.Linq;
using System.Text.RegularExpressions;
using ByMeLib.DataModel;
using Xamarin.Forms;
using ByMeLib.Database;
using ByMeLib.Connections;
using Widgets.ClimaGauge;
using ByMeLib.Resx;
using ByMeLib.ExtensionsAndUtils;
using DataModel = ByMeLib.DataModel;

namespace Widgets.CommonLandscapeView.LogicPrograms.Personalizza.EditPrograms.WeeklyProgramming {

	public class LogicProgramProgramming : PieProgramming {

		/// <summary>
		/// Matches type names ending in an underscore, letters and "Program", for example
		/// "Lp_WeeklyProgram". It is used both to find the state that holds the current programming
		/// and to find the command that sets it.
		/// </summary>
		private readonly string _progPattern = ".*?_[a-zA-Z]+Program$";
		private readonly SystemFunctionData _lp;
		public event EventHandler OnAcceptClickedEventInvoked;
		private readonly IProgrammable _backupWeeklyProgramming;
		private readonly LogicProgramType _type;

		public LogicProgramProgramming(string uid, LogicProgramType type) {
			Type = ProgrammingType.LogicPrograms;
			// The Realm is needed only while loading and is disposed at the end of the
			// constructor.
			using (var realm = ByMeRealmProvider.GetRealm()) {
				this._type = type;
				string nameOfCurrentProgramming;
				// Falls back to the automation query when no logic program has this uid. If both
				// return null, the page gets no programming and no grid.
				this._lp = Queries.GetLp(realm, uid) ?? Queries.GetLpAutomation(realm, uid);
				if (_lp != null) {
					var name = _lp.TryGetLocalizedName();
					this.PopulateTitle(name);
					switch (_type) {
					case LogicProgramType.Periodic:
						PopulateSubtitle(name, AppResources.LogicProgramPeriodicSubTitle);
						break;
					case LogicProgramType.Weekly:
						PopulateSubtitle(name, AppResources.LogicProgramWeeklySubTitle);
						break;
					}
					nameOfCurrentProgramming = _lp.States?.FirstOrDefault(x => Regex.IsMatch(x.Sfetype, _progPattern))?.Value;
					// Two instances are built from the same state, so edits to WeeklyProgramming
					// leave the backup as it was loaded.
					this._backupWeeklyProgramming = new LogicProgramProgrammingData(nameOfCurrentProgramming, _type);
					this.WeeklyProgramming = new LogicProgramProgrammingData(nameOfCurrentProgramming, _type);
					this.PopulateGrid();
				}
			} 
		}
		protected override void OnAcceptClicked(object sender, Widgets.CustomButton.EventArgsButtonClicked e) {			
			SendNewProgramming();
			this.Navigation.RemovePage(this);			
			OnAcceptClickedEventInvoked?.Invoke(this, EventArgs.Empty);
		}

		private void SendNewProgramming() {
			SystemFunctionData lp = _lp;
			ActionCommand command = lp?.Commands?.FirstOrDefault(x => Regex.IsMatch(x.Sfetype, _progPattern));
			if (command != null && lp.GatewayUid != null) {				
				if (WeeklyProgramming is IJsonProgrammable prog) {
					bool findDiffence = false;
					// Days are compared by index, so the backup must have at least as many entries
					// as the edited programming.
					for (int i = 0; i < prog.Programming.Count; i++) {
						if (!prog.Programming[i].Equals(_backupWeeklyProgramming.Programming[i])) findDiffence = true;
					}
					if (findDiffence) {
						string parameters = prog.ToJson();
						ConnectionSetupService.Instance.SendCommand(parameters, command, lp.GatewayUid);
					}
				}
			}
		}

		protected override void OnGaugeClicked(object sender, EventArgs e) {
			this.GoToGaugeProgrammingPage(sender);
		}

		private async Task GoToGaugeProgrammingPage(object sender) {
			if (!TransitioningToNextPage)
				if (sender is DraggableContentView pieView) {
					TransitioningToNextPage = true;
					// The page edits a clone, so this pie's slices change only through
					// EditLogicProgramPage_OnPageClosed.
					EditDailyLpProgramming page = new EditDailyLpProgramming(Pies.Find(x => x.GetFormattedDays() == pieView.Id).Clone(),_type);
					page.OnPageClosed += EditLogicProgramPage_OnPageClosed;
					await Navigation.TryPushAsync(page).ConfigureAwait(false);
					// Reset once the push has completed, so another pie can be opened.
					TransitioningToNextPage = false;
				}
		}

		private void EditLogicProgramPage_OnPageClosed(object sender, List<DataModel.DayTimeIntervals> p) {
			// The returned intervals are merged before the grid is rebuilt, so the pies show the
			// edited programming.
			UpdateProgramming(p);
			this.PopulateGrid();
		}
	}
}
