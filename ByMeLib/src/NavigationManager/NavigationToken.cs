/*
 * Holds one navigation entry: a title, a selected item, left and right Realm query expressions, an
 * optional view factory, parameters and optional enter and exit confirmations. Every property is
 * read-only after construction.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using ByMeLib.DataModel;
using Realms;
using Xamarin.Forms;

namespace ByMeLib.NavigationManager {
	public class NavigationToken {
		public string Title { get; }
		public ISystemFunction SelectedItem { get; }
		/// <summary>
		/// Kept as expression trees rather than compiled delegates, so each query can be inspected
		/// or compiled later against whichever Realm is passed in.
		/// </summary>
		public IEnumerable<Expression<Func<Realm, System.Linq.IQueryable<RealmObject>>>> LeftItems { get; }
		public IEnumerable<Expression<Func<Realm, System.Linq.IQueryable<RealmObject>>>> RightItems { get; }
		public Func<ContentView> ViewFunc { get; }
		public object Params { get; }
		public string Id { get; }
		public NavigationConfirmationDelegate EnterConfirmation { get; }
		public NavigationConfirmationDelegate ExitConfirmation { get; }

		public NavigationToken(ISystemFunction selectedItem, string title, IEnumerable<Expression<Func<Realm, System.Linq.IQueryable<RealmObject>>>> leftItems, IEnumerable<Expression<Func<Realm, System.Linq.IQueryable<RealmObject>>>> rightItems, Func<ContentView> viewFunc = null, object p = null, NavigationConfirmationDelegate enterConfirmation = null, NavigationConfirmationDelegate exitConfirmation = null) {
			SelectedItem = selectedItem;
			Title = title;
			LeftItems = leftItems;
			RightItems = rightItems;
			ViewFunc = viewFunc;
			Params = p;
			// A fresh random GUID in "N" format (32 hex digits, no hyphens), so two tokens built
			// from identical arguments still have different Ids.
			Id = Guid.NewGuid().ToString("N");
			EnterConfirmation = enterConfirmation;
			ExitConfirmation = exitConfirmation;
		}

		/// <summary>
		/// The decision is returned through the callback's boolean rather than a return value, so
		/// it can arrive asynchronously.
		/// </summary>
		public delegate void NavigationConfirmationDelegate(Action<bool> callback);
	}
}
