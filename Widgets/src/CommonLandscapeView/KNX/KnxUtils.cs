using ByMeLib;
using ByMeLib.Database;

namespace Widgets.CommonLandscapeView.KNX {
	/// <summary>
	/// Helpers for the bus devices shown as tiles (system functions of subtype SS_Synoptic).
	/// </summary>
	public static class KnxUtils {
		/// <summary>
		/// Icon of the category a bus device belongs to: the system function type of the device
		/// stored under this Uid gives the category icon; an unknown Uid or type gives the
		/// generic actuators icon.
		/// </summary>
		public static string GetKnxDeviceIconByCategory(string uid) {
			string sfType;
			using (var realm = ByMeRealmProvider.GetRealm()) {
				sfType = realm.GetSystemFunctionDataByUid(uid)?.Sftype;
			}

			switch (sfType) {
				case Constants.SystemFunction.Light:
					return "SC_Luci";
				case Constants.SystemFunction.Clima:
					return "SC_Clima";
				case Constants.SystemFunction.Sensor:
					return "SC_Sensori";
				case Constants.SystemFunction.Energy:
					return "SC_Consumi";
				case Constants.SystemFunction.Audio:
					return "SC_Multimedi";
				case Constants.SystemFunction.Irrigation:
					return "SC_irriga";
				default:
					return "SC_Attuatori";
			}
		}
	}
}
