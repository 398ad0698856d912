/*
 * Base for KNX tiles laid out on a Grid. MapTo turns device JSON into KnxWidgetData,
 * GetKnxDeviceType picks the kind of tile from whichever icon table knows the type, and subclasses
 * build buttons and labels and push values through SendCmd. Assigning Data always calls the
 * abstract SetState, so the base constructor runs it before any subclass child exists; subclass
 * constructors therefore call SetLayout, Populate and SetState again, in that order. Cmd must be
 * set from outside before any command can be sent.
 */
using System;
using System.Linq;
using ByMeLib;
using ByMeLib.Connections;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using Comm.Common;
using Comm.Log;
using Comm.Model;
using Newtonsoft.Json;
using Widgets.CustomButton;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.KNX {
	internal abstract class KnxWidget : Grid, IDisposable {
		public ActionCommand Cmd { get; set; }
		private KnxWidgetData _data;

		protected KnxWidgetData Data {
			get { return _data; }
			// Every assignment re-renders through SetState; within this class only the constructor
			// assigns it.
			private set {
				_data = value;
				SetState();
			}
		}

		protected KnxWidget(KnxWidgetData data) {
			Data = data;
		}

		/// <summary>
		/// Returns null instead of throwing when the JSON cannot be deserialized, so callers must
		/// check for null, and use IsValid to catch an empty type.
		/// </summary>
		public static KnxWidgetData MapTo(string json) {
			KnxWidgetData data = null;
			try {
				data = JsonConvert.DeserializeObject<KnxWidgetData>(json);
			} catch (Exception e) {
				LogBroker.Instance.TraceWarning("Incoming Json has an incorrect format, unable to map KNX data to type \n" + e.StackTrace);
			}

			return data;
		}

		public static KnxDeviceType GetKnxDeviceType(KnxWidgetData data) {
			var type = KnxDeviceType.Unknown;
			// The command table is checked first, so a type present in both tables becomes a
			// command tile.
			if (Constants.TypeToCmdIcons.ContainsKey(data.Type)) {
				type = KnxDeviceType.Cmd;
			}
			else if (KnxWidgetSetPoint.TypeToIcon.ContainsKey(data.Type)) {
				type = KnxDeviceType.SetPoint;
			}

			return type;
		}

		protected abstract void GetFormattedButtons();

		protected abstract void OnButtonTapped(object sender, EventArgsButtonClicked args);

		protected void SendCmd(CmdButton b = null) {

			if (Cmd == null)
				return;

			// Sends only when at least one connected gateway parses as KNX and the command has a
			// gateway UID. Without a button the current value is sent with commas turned into
			// dots, so 21,5 goes out as 21.5.
			if (ConnectionSetupService.Instance.ConnectedGateways.FirstOrDefault(g => Gateway.ParseGatewayType(g.Model) == Gateway.GatewayTypes.Knx) != null && !string.IsNullOrEmpty(Cmd.GatewayUid)) {
				ConnectionSetupService.Instance.SendCommand(b != null ? b.Cmd : Data.Value.Replace(",", "."), Cmd, Cmd.GatewayUid);
			}
		}

		public override string ToString() {
			var json = JsonConvert.SerializeObject(Data);
			return json;
		}

		protected void SetLayout() {
			RowSpacing = ColumnSpacing = 0d;
			// The same definition is added twice, giving two equal columns.
			var col = new ColumnDefinition() { Width = Constants.UIMeasure.DynamicCellWidth };
			ColumnDefinitions.Add(col);
			ColumnDefinitions.Add(col);

			var rows = 1;
			if (Constants.TypeToCmdIcons.ContainsKey(Data.Type)) {
				var icons = Constants.TypeToCmdIcons[Data.Type];
				if (icons.Count > ColumnDefinitions.Count) {
					// Rows needed for the command icons at two per row, rounded up: 5 icons give 5
					// / 2 = 2, plus 1 for the remainder, so 3 rows; 1 or 2 icons stay at one row.
					rows = icons.Count / ColumnDefinitions.Count;

					if (icons.Count % ColumnDefinitions.Count > 0)
						rows++;
				}
			}

			var rowDef = new RowDefinition() { Height = GridLength.Star };
			for (var i = 0; i < rows; i++) {
				RowDefinitions.Add(rowDef);
			}

			// Extra bottom row for the name label; it is not counted in HeightRequest.
			RowDefinitions.Add(new RowDefinition { Height = Constants.UIMeasure.BigFontSize_Default });

			WidthRequest = Constants.UIMeasure.DynamicCellWidth * ColumnDefinitions.Count;
			HeightRequest = Constants.UIMeasure.DynamicCellHeight * rows;
			HorizontalOptions = LayoutOptions.StartAndExpand;
			VerticalOptions = LayoutOptions.CenterAndExpand;
		}

		protected virtual void Populate() {
			if (RowDefinitions.Count == 0) {
				LogBroker.Instance.TraceError("knx widget has no row...something is wrong");
				return;
			}

			var lbl = new Label {
				Text = !string.IsNullOrEmpty(Data.Name) ? Data.Name: "",
				VerticalOptions = LayoutOptions.StartAndExpand,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Center,
				FontSize = Constants.UIMeasure.MediumFontSize_Default,
				TextColor = Color.White,
				MaxLines = 2,
				LineBreakMode = LineBreakMode.TailTruncation
			};
			// The name goes in column 0 of the last row, below the button rows.
			Children.Add(lbl, 0, RowDefinitions.Count - 1);
			SetRowSpan(lbl, 2);
		}
		
		protected abstract void SetState();

		public abstract void Dispose();

		internal class KnxWidgetData {
			[JsonProperty("name")]
			public string Name { get; set; }

			[JsonProperty("range_max")]
			public string RangeMax { get; set; }

			[JsonProperty("range_min")]
			public string RangeMin { get; set; }

			[JsonProperty("readonly")]
			public string Readonly { get; set; }

			[JsonProperty("type")]
			public string Type { get; set; }

			[JsonProperty("value")]
			public string Value { get; set; }

			public bool IsValid => !string.IsNullOrEmpty(Type);
		}

		public enum KnxDeviceType {
			Cmd,
			SetPoint,
			Unknown
		}
	}
}
