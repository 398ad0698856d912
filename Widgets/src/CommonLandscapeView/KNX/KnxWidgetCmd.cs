/*
 * Command tile with one button per icon listed for the KNX type, each tap sending that button's
 * command string. The button matching the current value shows as active, and a single Reset or
 * Execute button acts as a trigger that stays lit for three seconds after a tap.
 */
using System;
using System.Collections.Generic;
using ByMeLib;
using ByMeLib.ExtensionsAndUtils;
using Comm.Log;
using Widgets.CustomButton;
using Xamarin.Forms;
using Timer = System.Timers.Timer;

namespace Widgets.CommonLandscapeView.KNX {
	internal sealed class KnxWidgetCmd : KnxWidget {

		public KnxWidgetCmd(KnxWidgetData data) : base(data) {
			SetLayout();
			Populate();
			SetState();
		}

		/// <summary>
		/// A trigger tile has exactly one button, whose command is Reset or Execute.
		/// </summary>
		private bool IsTrigger => _buttons.Count == 1 && (_buttons[0].Cmd == "Reset" || _buttons[0].Cmd == "Execute");

		protected override void OnButtonTapped(object sender, EventArgsButtonClicked args) {
			//get values from sender
			var button = sender as CmdButton;

			if (button != null) {
				SendCmd(button);
				if (IsTrigger) {
					button.IsActive = true;
					SetTriggerCmdWindowTimer();
				}
			}
		}

		private void SetTriggerCmdWindowTimer() {
			// One-shot 3000 ms timer; each tap creates a new one, which disposes itself when it
			// fires.
			var cmdWindowTimer = new Timer(3000);
			cmdWindowTimer.Elapsed += OnTriggerCmdWindowEnd;
			cmdWindowTimer.AutoReset = false;
			cmdWindowTimer.Enabled = true;
		}

		private void OnTriggerCmdWindowEnd(object sender, System.Timers.ElapsedEventArgs e) {
			((Timer)sender).TryDispose();
			if (!IsTrigger)
				return;

			// This runs on the timer thread, so the change is posted to the UI thread.
			Device.BeginInvokeOnMainThread(() => _buttons[0].IsActive = false);
		}

		protected override void Populate() {
			base.Populate();
			GetFormattedButtons();

			// The slot count includes the name label row, so a single button row offers four
			// slots.
			if (ColumnDefinitions.Count * RowDefinitions.Count >= _buttons.Count) {
				// Walks the buttons from last to first. With two columns, even i goes to column 1
				// and odd i to column 0: in the basic layout i=2 lands at (1,0) and i=1 at (0,0),
				// and in the extended layout three buttons fill (0,1), (1,0) and (0,0).
				for (var i = _buttons.Count; i > 0; i--) {
					var b = _buttons[i-1];
					var row = i / ColumnDefinitions.Count;
					var col = i % ColumnDefinitions.Count;
					col = ColumnDefinitions.Count == 2 && col == 0 ? 1 : 0;

					if (!Children.Contains(b)) {
						if (ExtendedLayout)
							Children.Add(b, col, (i - 1) / ColumnDefinitions.Count);
						else {
							Children.Add(b, col, row > 0 ? row - 1 : row);
						}
					}
				}
			} else {
				LogBroker.Instance.TraceWarning("not enough slots to allocate every button icon");
			}
		}

		/// <summary>
		/// True when there is more than one button row above the name row, that is, more than two
		/// icons.
		/// </summary>
		private bool ExtendedLayout => RowDefinitions.Count > 2;

		protected override void GetFormattedButtons() {
			var type = Data.Type;
			if (Constants.TypeToCmdIcons.ContainsKey(type)) {
				foreach (var icon in Constants.TypeToCmdIcons[type]) {
					// Square buttons sized to 0.433 of a cell width.
					var wRequest = Constants.UIMeasure.DynamicCellWidth * 0.433;
					var hRequest = wRequest;
					var b = new CmdButton {
						IconCategory = icon.Icon,
						Cmd = icon.Cmd,
						WidthRequest = wRequest,
						HeightRequest = hRequest,
						FullDimension = true
					};

					b.Tapped += OnButtonTapped;
					b.HorizontalOptions = LayoutOptions.CenterAndExpand;
					b.VerticalOptions = LayoutOptions.EndAndExpand;

					_buttons.Add(b);
				}
			}
		}

		protected override void SetState() {
			var isReadOnly = Data.Readonly == "true";

			foreach (var child in Children) {
				var cb = child as CmdButton;
				if (cb != null) {
					// Read-only tiles disable and unfill every button, draw its border, and show
					// only the button whose command equals the current value; editable tiles keep
					// all buttons and highlight that one instead.
					if (isReadOnly) {

						cb.IconBackgroundColorFill = cb.IsEnabled = false;
						cb.DrawBorder = !cb.IconBackgroundColorFill;
						cb.IsActive = false;
						cb.IsVisible = Data.Value == cb.Cmd;
					} else {
						cb.IconBackgroundColorFill = cb.IsEnabled = true;
						cb.DrawBorder = !cb.IconBackgroundColorFill;
						cb.IsActive = Data.Value == cb.Cmd;
					}

				}
			}
		}

		public override void Dispose() {
			foreach (var b in _buttons)
				b.Tapped -= OnButtonTapped;
		}

		private readonly List<CmdButton> _buttons = new List<CmdButton>();
	}

}
