using System;
using System.Collections.Generic;
using System.Linq;
using ByMeLib.Helper;
using ByMeLib.Resx;
using Xamarin.Forms;

namespace Widgets.HeaderFilter
{
    /// <summary>A filter chosen in the header: the main category and, if any, the category within it.</summary>
    public class FilterButtonClicked : EventArgs
    {
        public Filter MainCategoryFilter { get; }
        public Filter CategoryFilter { get; }

        public FilterButtonClicked(Filter mainCategoryFilter, Filter categoryFilter)
        {
            MainCategoryFilter = mainCategoryFilter;
            CategoryFilter = categoryFilter;
        }
    }

    /// <summary>
    /// Row of filter buttons over the notification list. The filters before FilterDivider are the
    /// main categories, those after it the categories; the chosen ones are highlighted. Tapping a
    /// main category chooses it with no category; tapping a category chooses it within the main
    /// one, or drops it when it was already chosen. Each choice raises FilterClicked.
    /// </summary>
    public class HeaderFilter : ByMeContentView
    {
        readonly StackLayout _row = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 8 };
        readonly List<(Filter Filter, Button Button)> _buttons = new List<(Filter, Button)>();
        List<Filter> _mainCategories = new List<Filter>();
        Filter _mainCategory = Filter.FilterNoSelected;
        Filter _category = Filter.FilterNoSelected;

        public event EventHandler<FilterButtonClicked> FilterClicked;

        public HeaderFilter()
        {
            Content = new ScrollView { Orientation = ScrollOrientation.Horizontal, Content = _row };
        }

        public Filter MainCategorySelected => _mainCategory;
        public Filter CategorySelected => _category;

        public void AddFilters(List<Filter> filters, Filter mainCategorySelected, Filter categorySelected)
        {
            RemoveFilters();
            var divider = filters.IndexOf(Filter.FilterDivider);
            _mainCategories = divider < 0 ? filters.ToList() : filters.Take(divider).ToList();
            _mainCategory = mainCategorySelected;
            _category = categorySelected;
            foreach (var filter in filters)
            {
                if (filter == Filter.FilterDivider)
                {
                    _row.Children.Add(new BoxView { Color = UIHelper.SeparatorGray, WidthRequest = 1, VerticalOptions = LayoutOptions.Fill });
                    continue;
                }
                var button = new Button { Text = TextOf(filter), BackgroundColor = Color.Transparent, AutomationId = filter.ToString() };
                var chosen = filter;
                button.Clicked += (s, e) => Choose(chosen);
                _buttons.Add((filter, button));
                _row.Children.Add(button);
            }
            UpdateButtons();
        }

        public void RemoveFilters()
        {
            _buttons.Clear();
            _row.Children.Clear();
        }

        /// <summary>The choice a tap on filter makes, then FilterClicked.</summary>
        public void Choose(Filter filter)
        {
            if (_mainCategories.Contains(filter))
            {
                _mainCategory = filter;
                _category = Filter.FilterNoSelected;
            }
            else
            {
                _category = _category == filter ? Filter.FilterNoSelected : filter;
            }
            UpdateButtons();
            FilterClicked?.Invoke(this, new FilterButtonClicked(_mainCategory, _category));
        }

        static string TextOf(Filter filter) =>
            AppResources.ResourceManager.GetString(filter.ToString(), AppResources.Culture) ?? filter.ToString().Replace("Filter", "");

        void UpdateButtons()
        {
            foreach (var (filter, button) in _buttons)
                button.TextColor = filter == _mainCategory || filter == _category ? UIHelper.Yellow : UIHelper.TextColor;
        }

        public override void Dispose()
        {
            FilterClicked = null;
            RemoveFilters();
        }
    }
}
