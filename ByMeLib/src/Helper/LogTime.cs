using System;
using Swordfish.NET.Collections;
using Comm.Log;

namespace ByMeLib.Helper
{
	/// <summary>
	/// Static class, so LogAction is called without creating an instance.
	/// </summary>
	public static class LogTime
	{
		/// <summary>
		/// Action logTime
		/// </summary>
		/// <param name="action"></param>
		/// <param name="method"></param>
		/// <param name="timeStamp"></param>
		public static void LogAction(string action, string method, DateTime timeStamp)
		{
		}
	}
}
