/*
 * Navigation helpers that avoid pushing a page whose type matches the current top page and that
 * remove a page from the stack by type.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Comm.Log;
using Xamarin.Forms;

namespace ByMeLib.ExtensionsAndUtils
{
	public static class NavigationExtensions
	{
		public static Task TryPushAsync(this INavigation navigation, Page page)
		{
			if (null != page)
			{
				// Compares only runtime types, so a new instance of the page already on top is not
				// pushed.
				if (navigation.NavigationStack?.LastOrDefault()?.GetType() != page.GetType())
				{
					return navigation.PushAsync(page);
				}
				else
				{
					(page as IDisposable)?.TryDispose();

					return Task.CompletedTask;
				}
			}
			else
			{
				LogBroker.Instance.TraceDebug("I can't push this page. Page is null");

				return Task.CompletedTask;
			}
		}

		public static void RemovePageByType<T>(this INavigation navigation)
		{
			// Finds the first page of type T in the stack. A null navigation or no match leaves
			// the stack unchanged.
			var page = navigation?.NavigationStack?.FirstOrDefault(page => page is T);

			if (null != page)
			{
				navigation.RemovePage(page);
			}
		}
	}
}
