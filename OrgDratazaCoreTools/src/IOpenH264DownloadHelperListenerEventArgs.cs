using System;

namespace Org.Drataza.Core.Tools {
	// event args for org.drataza.core.tools.OpenH264DownloadHelperListener.OnError
	public partial class ErrorEventArgs : global::System.EventArgs {

		public ErrorEventArgs (string p0)
		{
			this.p0 = p0;
		}

		string p0;
		public string P0 {
			get { return p0; }
		}
	}

	// event args for org.drataza.core.tools.OpenH264DownloadHelperListener.OnProgress
	public partial class ProgressEventArgs : global::System.EventArgs {

		public ProgressEventArgs (int p0, int p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}

		int p0;
		public int P0 {
			get { return p0; }
		}

		int p1;
		public int P1 {
			get { return p1; }
		}
	}
}
