/*
 * Weekly programming screen for one irrigation function, identified by uid. The constructor opens
 * a Realm, reads the function's name and stored programming, and fills the grid of pies. Tapping a
 * pie opens IrrigationStartPage with that pie's days. When that page closes, the edited model it
 * returns replaces WeeklyProgramming and the grid is rebuilt. Accept serializes the programming,
 * sends it to the gateway, removes the page and disposes the Realm.
 */
using System; using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Newtonsoft.Json;
using ByMeLib;
using SkiaSharp;
using Widgets.ClimaGauge;
using Widgets.CommonLandscapeView.Irrigation;
using Widgets.DragAndDropElements;
using ByMeLib.DataModel;
using Realms;
using ByMeLib.Database;
using ByMeLib.Connections;
using ByMeLib.Resx;
using ByMeLib.ExtensionsAndUtils;

namespace Widgets.CommonLandscapeView.LogicPrograms.Personalizza.EditPrograms.WeeklyProgramming {
	public class IrrigationProgramming : PieProgramming, IDisposable {

		private readonly string _name;
		private readonly string _uid;
		/// <summary>
		/// Kept open for the page's lifetime because SendNewProgramming queries it again. It is
		/// released in Dispose.
		/// </summary>
		private readonly Realm _realm;

		public IrrigationProgramming(string uid) {
			Type = ProgrammingType.LogicPrograms;
			_realm = ByMeRealmProvider.GetRealm();
			_uid = uid;
			SystemFunctionData data = Queries.GetIrrigation(_realm, _uid);
			_name = data?.TryGetLocalizedName();
			PopulateTitle(_name);
			PopulateSubtitle(_name, AppResources.EditProgrammingSeasonalSubTitle);
			this.WeeklyProgramming = Queries.GetIrrigationProgramming(_realm, _uid);
			PopulateGrid();
		}

		private void SendNewProgramming() {
			SystemFunctionData lp = Queries.GetIrrigation(_realm, _uid);
			// Nothing is sent unless the function has a command of type SFE_Cmd_ProgramSettings
			// and a gateway uid.
			ActionCommand command = lp?.Commands?.FirstOrDefault(x => x.Sfetype == "SFE_Cmd_ProgramSettings");
			if (command != null && lp.GatewayUid != null) {
				// The JSON form is synced before ToJson so that the sent parameters reflect the
				// current edits.
				if (WeeklyProgramming is IrrigationProgrammingData data)
					data.SyncJsonProgramming();
				if (WeeklyProgramming is IJsonProgrammable prog) {
					string parameters = prog.ToJson();
					ConnectionSetupService.Instance.SendCommand(parameters, command, lp.GatewayUid);
				}
			}
		}

		protected override void OnAcceptClicked(object sender, Widgets.CustomButton.EventArgsButtonClicked e) {
			this.SendNewProgramming();
			Navigation.RemovePage(this);
			Dispose();
		}

		protected override void OnGaugeClicked(object sender, EventArgs e) {
			GoToSetIrrigationStartPage(sender);
		}

		private void SetIrrigationStartPage_OnPageClosed(object sender, IrrigationEventArgs e) {
			// A null model means there is nothing to apply, and the grid is left as it was.
			if (e.Model == null) return;
			IJsonProgrammable model = e.Model;
			model.SyncProgramming();
			WeeklyProgramming = model;
			PopulateGrid();
		}

		private void GoToSetIrrigationStartPage(object sender) {
			// The flag blocks a second push while a page is already being opened.
			if (!TransitioningToNextPage)
				if (sender is DraggableContentView pieView) {
					TransitioningToNextPage = true;
					DayPie pie = Pies.Find(p => p.GetFormattedDays() == pieView.Id);
					// Requires WeeklyProgramming to be IrrigationProgrammingData; any other type
					// throws InvalidCastException here.
					IrrigationProgrammingData data = (IrrigationProgrammingData)WeeklyProgramming;
					data.SyncJsonProgramming();
					IrrigationStartPage page = new IrrigationStartPage(data, pie.GetListOfDay(), _name);
					page.OnPageClosed += SetIrrigationStartPage_OnPageClosed;
					Navigation.TryPushAsync(page);
				}
		}

		#region Dispose

		public override void Dispose() {
            _realm.TryDispose();
		}

		#endregion Dispose
	}
}
