using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Widgets.CustomListView;
using Widgets.HeaderFilter;
using Widgets.OptionsListTemplate;
using Xamarin.Forms;
using Xunit;

namespace MobileByMe.Tests.Widgets
{
    public class OptionsListTests
    {
        class Option : IItemControl
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public string Name { get; set; }
            public bool IsClicked { get; set; }
            public int TextSize { get; set; }
            public bool AlreadyChecked { get; set; }
        }

        [Fact]
        public void TheOptionChosenBeforeTheListStaysChosenAndTapsReachThePageOnlyWhileItShows()
        {
            Forms.Init(new global::Android.App.Activity(), null);
            var options = new ObservableCollection<IItemControl> { new Option { Name = "A" }, new Option { Name = "B" } };
            var template = new OptionsListTemplate { ItemSelected = options[1] };
            template.CollectionList = options;
            Assert.Same(options[1], template.ItemSelected);

            var tapped = 0;
            template.ItemTappedEvent += (s, e) => tapped++;
            var list = ((AbsoluteLayout)template.Content).Children.OfType<CustomListView>().Single();
            var rows = (StackLayout)((ScrollView)list.Content).Content;
            void TapFirst() => ((TapGestureRecognizer)rows.Children[0].GestureRecognizers[0]).Command.Execute(null);

            TapFirst();
            Assert.Equal(0, tapped);
            template.OnAppearing();
            TapFirst();
            Assert.Equal(1, tapped);
            Assert.Same(options[0], template.ItemSelected);
        }

        [Fact]
        public void AMainCategoryDropsTheCategoryAndASecondTapDropsACategory()
        {
            var header = new HeaderFilter();
            header.AddFilters(new System.Collections.Generic.List<Filter> { Filter.FilterAlarm, Filter.FilterAlarmCentral, Filter.FilterDivider, Filter.FilterSystemFault },
                Filter.FilterAlarm, Filter.FilterNoSelected);
            FilterButtonClicked last = null;
            header.FilterClicked += (s, e) => last = e;

            header.Choose(Filter.FilterSystemFault);
            Assert.Equal((Filter.FilterAlarm, Filter.FilterSystemFault), (last.MainCategoryFilter, last.CategoryFilter));
            header.Choose(Filter.FilterSystemFault);
            Assert.Equal(Filter.FilterNoSelected, last.CategoryFilter);
            header.Choose(Filter.FilterSystemFault);
            header.Choose(Filter.FilterAlarmCentral);
            Assert.Equal((Filter.FilterAlarmCentral, Filter.FilterNoSelected), (last.MainCategoryFilter, last.CategoryFilter));
        }
    }
}
