/*
 * Carries a shutter switch click as either three up, down and stop flags or a single CommandType
 * value.
 */
using System;
namespace Widgets.ShutterSwitch
{
	public class CommandClickedEventArgs : EventArgs
	{
		public bool IsUpCommandClicked { get; set; }
		public bool IsDownCommandClicked { get; set; }
		public bool IsStopCommandClicked { get; set; }
		public CommandType Type { get; }

        public CommandClickedEventArgs(bool up,bool down,bool stop)
		{
			IsDownCommandClicked = down;
			IsUpCommandClicked = up;
			IsStopCommandClicked = stop;
		}

		/// <summary>
		/// Leaves all three flags false, just as the flag constructor leaves Type at its default
		/// value.
		/// </summary>
		public CommandClickedEventArgs(CommandType type)
		{
			Type = type;
		}
	}
}
