/*
 * Makes a CarouselView act as a page indicator: setting Pages fills its ItemsSource with that many
 * empty strings, and setting Position moves the carousel to that index. Set Pages before Position,
 * because a position outside 0 to Pages-1 is ignored.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FakeIndicatorView : ByMeContentView
    {
        public static BindableProperty PositionProperty = BindableProperty.Create("Position", typeof(int), typeof(FakeIndicatorView), null, propertyChanged: OnPositionChanged);
        public int Position
        {
            get { return (int)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }
        static void OnPositionChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (FakeIndicatorView)bindable;
            int position = (int)newValue;
            // With Pages at 3, positions 0 to 2 move the carousel, while 3 or -1 leave it where it
            // was.
            if (position < view.Pages && position >= 0)
            { view.CarouselView.Position = position; }
        }
        public static BindableProperty PagesProperty = BindableProperty.Create("Pages", typeof(int), typeof(FakeIndicatorView), null, propertyChanged: OnPagesChanged);
        public int Pages
        {
            get { return (int)GetValue(PagesProperty); }
            set { SetValue(PagesProperty, value); }
        }
        static void OnPagesChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (FakeIndicatorView)bindable;
            int pages = (int)newValue;
            // The empty strings only give the carousel an item count, so Pages 4 yields four blank
            // items.
            string[] stringArray = new string[pages];
            for (int i = 0; i < pages; i++)
            { stringArray[i] = string.Empty; }
            view.CarouselView.ItemsSource = stringArray;
        }
        public FakeIndicatorView()
        {
            InitializeComponent();
        }
    }
}
