/*
 * Opens the output-control detail page when an output-control item is tapped, giving the page the
 * tapped item's model Uid.
 */
using System;
using Widgets.CommonLandscapeView.SystemFunctionDetails.OutputControlDetails;
using ByMeLib.DataModel;
using static ByMeLib.Constants;
using ByMeLib.ExtensionsAndUtils;
using Xamarin.Forms;

namespace Widgets.Common.CommonBehaviour
{
    public class OutputControlBehavior : IBehavior
    {
        public event EventHandler RemoveElementEvent;
        public event EventHandler AddElementEvent;

        public bool CanDoAction(EventArgsItemClicked args)
        {
            return args.ClickedItem.Model.Category == ItemsCategory.OutputControl;
        }

        public void DoAction(EventArgsItemClicked args)
        {
            // The page is built around the model's Uid. Navigation runs on the thread that called
            // DoAction.
            var page = new OutputControlDetails(args.ClickedItem.Model.Uid);
            Application.Current.MainPage.Navigation.TryPushAsync(page);
        }
    }
}
