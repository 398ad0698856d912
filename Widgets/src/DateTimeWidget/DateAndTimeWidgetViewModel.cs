/*
 * Keeps the CurrentTime and CurrentDate strings current for binding. A database subscription to
 * device info supplies the 12 or 24 hour setting and refreshes the strings at once, and an Rx
 * timer refreshes them every 30 seconds. Both subscriptions are kept in fields and released by
 * Dispose. Until the first device-info callback or timer tick, both strings stay null.
 */
using System;
using System.Globalization;
using System.Linq;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using Comm.Log;
using Widgets.ViewModels;
using System.Reactive.Linq;
using Realms;

namespace Widgets.DateTimeWidget
{
	public sealed class DateAndTimeWidgetViewModel : BaseViewModel, IDisposable
	{
		private string _currentDate;
		private string _currentTime;

		private HourFormat _hourFormat;

        private IDisposable _deviceInfoSubscription;
		private IDisposable _dateTimeSubscription;

        public string CurrentDate
		{
			get => _currentDate;
			set => SetProperty(ref _currentDate, value);
		}

		public string CurrentTime
		{
			get => _currentTime;
			set => SetProperty(ref _currentTime, value);
		}

        public DateAndTimeWidgetViewModel()
		{
			Subscribe();
		}

		private void Subscribe()
		{
			// The query subscription comes back from a task, and its handle is stored only when
			// the task completes. Observable.Interval fires its first tick 30 seconds after
			// subscription, not at once.
			RealmAsyncServiceProvider
				.Instance
				.QueueSubscriptionAsync<DeviceInfoData>(Queries.GetDeviceInfo, DeviceInfoCallback)
				.ContinueWith(x => _deviceInfoSubscription = x.Result);

			//Aggiorno la data e l'orario ogni 30 secondi
            _dateTimeSubscription = Observable.Interval(TimeSpan.FromSeconds(30))
                                              .Subscribe(_ => UpdateDateTime());
        }

		private void DeviceInfoCallback(IRealmCollection<DeviceInfoData> sender, ChangeSet changes, Exception error)
		{
			// On error, the message is logged and the previous hour format is kept.
			if (error != null) {
				LogBroker.Instance.TraceError(error.Message);
				return;
			}

            // Only the first device-info record is used. An empty result leaves the format and
            // both strings unchanged.
            var info = sender.FirstOrDefault();
			if (info != null) {
				_hourFormat = (HourFormat)info.HourFormat;
				UpdateDateTime();
			}
		}

		private void UpdateDateTime()
		{
			var now = DateTime.Now;

			//compose time string
			string format;// 24-hour or AM/PM
			// The AM or PM suffix is added by hand rather than taken from the culture, so it is
			// always the Latin " AM" or " PM".
			if (_hourFormat == HourFormat.TwentyFour) {
				format = "";
			}
			else if (now.TimeOfDay.Hours >= 12) {
				format = " PM";
			}
			else {
				format = " AM";
			}

            //Il cultureinfo 'ar' non supporta la funzione 'ToString' che viene sfruttata dalle sotto-funzioni per costruire data e orario
            var cultureInfo = Languages.CurrentLanguage.TwoLetterISOLanguageName == "ar" 
                            ? CultureInfo.InvariantCulture 
                            : Languages.CurrentLanguage;                                
            
			// At 14:05, the 24-hour format gives "14:05" and the 12-hour format gives "02:05 PM".
			CurrentTime = now.ToString(_hourFormat == HourFormat.TwentyFour ? "HH:mm" : "hh:mm", cultureInfo) + format;

			var monthName = cultureInfo.DateTimeFormat.GetAbbreviatedMonthName(now.Month).ToUpper(cultureInfo);
            var weekDay = cultureInfo.DateTimeFormat.GetAbbreviatedDayName(now.DayOfWeek).ToUpper(cultureInfo);
            // With English abbreviations, Tuesday 5 March gives "TUE 5 MAR", and the day number
            // has no leading zero. The invariant culture used for Arabic also gives English
            // abbreviations.
            CurrentDate = String.Format("{0} {1} {2}", weekDay, now.Day, monthName);
        }

		/// <summary>
		/// Stops the 30-second timer and the device-info subscription, then clears both references.
		/// </summary>
		public void Dispose()
		{
			_dateTimeSubscription.TryDispose();
			_dateTimeSubscription = null;

			_deviceInfoSubscription.TryDispose();
			_deviceInfoSubscription = null;
		}
	}
}
