using System;

namespace ByMeLib.Interfaces
{
	/// <summary>
	/// Event data for a silent mode change
	/// </summary>
	public class SilentModeChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Indicates whether the device is in silent mode
		/// </summary>
		public bool IsSilent { get; }

		/// <summary>
		/// Creates a new instance of the <see cref="SilentModeChangedEventArgs"/> class.
		/// </summary>
		/// <param name="isSilent">Indicates that the Android in in silent mode</param>
		public SilentModeChangedEventArgs(bool isSilent)
		{
			// There is no setter, so the value stays fixed after construction.
			IsSilent = isSilent;
		}
	}
}
