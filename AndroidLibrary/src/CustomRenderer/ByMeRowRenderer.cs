using System;
using AndroidLibrary.CustomRenderer.FastCells;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;

[assembly: ExportRenderer(typeof(ByMeLib.Rows.ByMeRow), typeof(AndroidLibrary.CustomRenderer.ByMeRowRenderer))]

namespace AndroidLibrary.CustomRenderer
{
	/// <summary>
	/// Cell renderer for ByMeRow that strips the selection highlight from its host list.
	/// </summary>
	public class ByMeRowRenderer : FastCellRenderer
	{
		public ByMeRowRenderer()
		{

		}

		public ByMeRowRenderer(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
		{

		}


        // This method creates the row and fills it with data, it is called when a new cell must be displayed
        // we need it as java native type (Android.Views)
        protected override Android.Views.View GetCellCore(Cell item, Android.Views.View convertView, ViewGroup parent, Context context)
		{
			// Hide selection highlight (can be overridden)
			if (parent is Android.Widget.ListView listView)
			{
				// Runs each time a cell is built, so the highlight is removed again for any list
				// that shows these rows.
				listView.SetSelector(Android.Resource.Color.Transparent);
				listView.CacheColorHint = Xamarin.Forms.Color.Transparent.ToAndroid();
			}

			return base.GetCellCore(item, convertView, parent, context);
		}
	}
}
