/*
 * Describes one scanned Wi-Fi network for display, deriving a signal bucket, an image name and a
 * description text from Rssi and Security.
 */
using System;

namespace MelsaRel.Provisioning
{
	public class WiFiNetwork
	{

		public string Name { get; set; }
		public string Password{ get; set; }

		public string Image
		{ 
			get { 
				// For example, Rssi -55 with WPA2PSK gives High (2) and so SS_list_W2P. An open
				// network drops the P.
				return string.Format("SS_list_W{0}{1}", (short)RssiLevel, Security == WiFiSecurity.OPEN ? "" : "P" );
			}
		}

		public string Description
		{
			get { 
				// Math.Abs drops the sign, so an Rssi of -55 is shown as 55 db.
				return string.Format ("{0} - {1} db", Security, Math.Abs (Rssi));
			}
		}

		public int Rssi { get; set; }

		public int Frequency  { get; set; }

		public WiFiSecurity Security { get; set; }

		/// <summary>
		/// Rssi -50 counts as High, because Max needs a value strictly above -50. A value of -67 is
		/// Medium and -68 is Low.
		/// </summary>
		public RssiLevel RssiLevel { 
			get { 
				if (Rssi > -50) {
					return RssiLevel.Max;
				}
				if ((Rssi) >= (-60)) {
					return RssiLevel.High;
				}
				if ((Rssi) >= (-67)) {
					return RssiLevel.Medium;
				}
				return RssiLevel.Low;
			} 
		}
	}
}
