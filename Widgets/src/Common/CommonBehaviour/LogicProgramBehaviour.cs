using System;
using ByMeLib.ExtensionsAndUtils;
using Widgets.CommonLandscapeView.LogicPrograms.Personalizza;
using static ByMeLib.Constants;
using Xamarin.Forms;

namespace Widgets.Common.CommonBehaviour
{
    /// <summary>
    /// Opens a main logic program's details: the programs and automations linked to it.
    /// </summary>
    public class LogicProgramBehaviour : IBehavior
    {
        public event EventHandler RemoveElementEvent;
        public event EventHandler AddElementEvent;

        public bool CanDoAction(EventArgsItemClicked args) =>
            args.ClickedItem?.Model?.Category == ItemsCategory.LogicProgram && args.ClickedItem.Model.SubCategory?.Contains("MainProgram") == true;

        public void DoAction(EventArgsItemClicked args) =>
            Application.Current.MainPage.Navigation.TryPushAsync(new LogicProgramDetails(args.ClickedItem.Model.Uid));
    }
}
