/*
 * A page that lets the user choose the start ("on") or end ("off") point for a shared details view
 * model. It lists each AstroTimerPoint as an item, offering Duration only for the end condition,
 * and preselects the item that matches the current point. Accept passes the selected point to
 * SetOffsetType on the view model and closes the page, while Close removes the page without
 * changing anything.
 */
using Widgets.CustomListView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Comm.Common;
using ByMeLib.DataModel;
using Widgets.ViewModels;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.Connections;

namespace Widgets.CommonLandscapeView.LogicPrograms.Personalizza.AstroTimer
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SelectCondition : ByMeContentPage
    {
        private readonly AstroTimerLogicProgramDetailsViewModel _vm;
        private readonly bool _isOffCondition;
        private readonly AstroTimerPoint _currentPoint;
        

        public SelectCondition(AstroTimerLogicProgramDetailsViewModel vm, bool isOffCondition, AstroTimerPoint currentPoint)
        {
            _vm = vm;
            _isOffCondition = isOffCondition;
            _currentPoint = currentPoint;
            
            InitializeComponent(); 
            NavigationPage.SetHasNavigationBar(this, false);

            // This runs after InitializeComponent so that the page's XAML content exists before
            // the template is configured.
            SetTemplate(vm.Title);
        }

        private void SetTemplate(string programName) 
        {
            var title = _isOffCondition ? ByMeLib.Resx.AppResources.ChooseOffConditionTitle
                                        : ByMeLib.Resx.AppResources.ChooseOnConditionTitle;
            // The heading has two parts: the on or off prompt in white, followed by the program
            // name in yellow.
            Template.Title = new List<(string, Color)> 
                             { 
                                (title, Color.White),
                                (programName, ByMeLib.Helper.UIHelper.Yellow) 
                             };

            Template.CloseCommand = new Command(() => 
                                        {
                                            Navigation.RemovePage(this);
                                        });
            Template.AcceptCommand = new Command(() =>
                                        {
                                            Utils.IsMethodOnMainThread(Utils.GetCurrentMethod());
                                            // If nothing is selected, the page still closes and
                                            // the view model is left unchanged.
                                            if (Template.ItemSelected is AstroTimerPointControl item)
                                            {
                                                _vm.SetOffsetType(_isOffCondition, item.AstroTimerPoint);
                                            }
                                           
                                            Navigation.RemovePage(this);
                                        });
            InitList();
        }

        private void InitList()
        {
            var items = new ObservableCollection<IItemControl>();
            IItemControl currItem = null;

            var types = Enum.GetValues(typeof(AstroTimerPoint));

            foreach (AstroTimerPoint type in types)
            {
                // Duration is skipped for the start condition, matching the rule in SetOffsetType.
                if(_isOffCondition || type != AstroTimerPoint.Duration)
                {
                    var item = new AstroTimerPointControl(type);
                    items.Add(item);
                    // When the current point is not among the listed items, currItem stays null
                    // and nothing is preselected.
                    if(type == _currentPoint)
                    {
                        currItem = item;
                    }
                }
            }
            Template.ItemSelected = currItem;

            Template.CollectionList = items;
        }
        
        protected override void OnAppearing()
        {
            // The template is notified before the base page handles appearing, and the same order
            // is used on disappearing.
            Template.OnAppearing();
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            Template.OnDisappearing();
            base.OnDisappearing();
        }
    }
}
