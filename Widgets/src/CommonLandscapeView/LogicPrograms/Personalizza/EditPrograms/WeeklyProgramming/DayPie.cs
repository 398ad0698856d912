/*
 * Represents one pie of the weekly editor: a set of weekdays that share the same daily slices. The
 * constructor picks the slice-add strategy from the programming type. SetProgramming builds slices
 * from the stored intervals of one day, and ToTimeIntervals turns the active slices back into one
 * DayTimeIntervals entry per day. Id is built from the formatted day list, and the programming
 * pages use it to match a tapped view to its pie.
 */
using System; using System.Collections.Generic;
using ByMeLib; using ByMeLib.Enum;
using System.Linq; using System.Text;
using System.Threading.Tasks; using System.Collections.ObjectModel;
using SkiaSharp.Views.Forms; using Xamarin.Forms; using Ext = ByMeLib.ExtensionsAndUtils.ExtMethods;
using SkiaSharp; using ByMeLib.Helper;
using Widgets.ClimaGauge; using Widgets.ClimaGauge.AddSliceStrategy;
using DataModel = ByMeLib.DataModel;
namespace Widgets.CommonLandscapeView.LogicPrograms.Personalizza.EditPrograms.WeeklyProgramming {

	public class DayPie : Pie {

		public static readonly SKColor ColorHighlight = UIHelper.AssignT3.ToSKColor();
		public static readonly SKColor ColorBackground = UIHelper.IconGrayBackground.ToSKColor();

		public IList<DayOfTheWeek> Days { get; set; }

		public string Id => GetFormattedDays();

		/// <summary>
		/// Starts with SimpleAddStrategy, which stays for any type other than LogicPrograms or
		/// Clima. Only LogicPrograms also gets a background slice.
		/// </summary>
		public DayPie(PieProgramming.ProgrammingType type) : base() {
			Days = new List<DayOfTheWeek> ();
			AddSliceStrategy = new SimpleAddStrategy ();
			switch (type) {
			case PieProgramming.ProgrammingType.LogicPrograms:
				AddSliceStrategy = new LogicProgramSliceAddStrategy ();
				FillBackground ();
				break;
			case PieProgramming.ProgrammingType.Clima:
				AddSliceStrategy = new ClimaSliceAddStrategy ();
				break;
			}
		}

		/// <summary>
		/// Used only by Clone, which sets every property itself.
		/// </summary>
		private DayPie () { }
		
		/// <summary>
		/// A day already present is ignored, so Days holds each weekday at most once.
		/// </summary>
		public void AddDay(DayOfTheWeek day) {
			if (!Days.Contains(day)){
				Days.Add(day);
			}
		}

		public string GetFormattedDays() {
			return Ext.GetFormattedDays(GetListOfDay(), false);
		}

		public IEnumerable<DayOfTheWeek> GetListOfDay() {
			return Days;
		}

		/// <summary>
		/// Slices are cloned one by one, so editing the copy leaves this pie's slices untouched.
		/// Days and AddSliceStrategy are the same instances as in this pie, not copies.
		/// </summary>
		public DayPie Clone() {
			DayPie result = new DayPie { AddSliceStrategy = AddSliceStrategy, Days = Days, Slices = new List<Slice>() };
			foreach (Slice slice in Slices) {
				Slice newSlice = slice.Clone();
				result.Slices.Add(newSlice);
			}
			return result;
		}

		private void FillBackground() {
			// The slice spans the whole gauge, from 0 to ProgrammingGauge.GaugeInDegrees, and is
			// flagged IsBackground.
			Slice backgroundSlice = new Slice(0f, ProgrammingGauge.GaugeInDegrees, false) { IsBackground = true };
			Add(backgroundSlice);
		}

		public List<DataModel.DayTimeIntervals> ToTimeIntervals() {
			List<DataModel.DayTimeIntervals> result = new List<DataModel.DayTimeIntervals>();
			foreach (DayOfTheWeek day in Days) {
				DataModel.DayTimeIntervals intervals = new DataModel.DayTimeIntervals {
					Day = day,
					Intervals = new List<DataModel.TimeInterval>()
				};
				// Every day gets the same active slices, so a pie for Monday and Tuesday yields
				// two entries with identical intervals.
				foreach (Slice slice in Slices) {
					if (slice.IsActive) {
						DataModel.TimeInterval timeInterval = new DataModel.TimeInterval{
							Start = slice.SliceInTime.GetFormattedStartTime(),
							End = slice.SliceInTime.GetFormattedEndTime(),
							Color = slice.Color
						};
						intervals.Intervals.Add(timeInterval);
					}
				}
				result.Add(intervals);
			}
			return result;
		}

		public void SetProgramming(DataModel.IProgrammable prog, DayOfTheWeek day) {
			// A null programmable or a null Programming adds nothing.
			if (prog?.Programming == null) return;
			foreach (DataModel.DayTimeIntervals intervals in prog.Programming) {
				if (intervals.Day.Equals(day)) {
					foreach (DataModel.TimeInterval interval in intervals.Intervals) {
						if (interval.Enabled) {
							// If TryParse cannot read the string, the value is left at
							// TimeSpan.Zero and the slice starts or ends at minute 0. For example,
							// "07:30" gives 450 minutes.
							TimeSpan.TryParse(interval.Start, System.Globalization.CultureInfo.InvariantCulture, out TimeSpan start);
							TimeSpan.TryParse(interval.End, System.Globalization.CultureInfo.InvariantCulture, out TimeSpan end);
							double startInMin = start.TotalMinutes;
							double endInMin = end.TotalMinutes;
							// Slices are positioned in minutes of the day. The interval's colour
							// is kept so ToTimeIntervals can write it back.
							Slice slice = new Slice((float)startInMin, (float)endInMin, true) { Color = interval.Color };
							Add(slice);
						}
					}
				}
			}
		}
	}
}
