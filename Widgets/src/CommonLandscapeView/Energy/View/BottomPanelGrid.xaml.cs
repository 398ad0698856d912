/*
 * Places a list of colored icon widgets, given as the binding context, into this grid. On each
 * context change it first removes the icons it placed last time, then walks the new list row by
 * row. It records each icon it places so the next change can remove exactly those.
 */
using System.Collections.Generic;
using ByMeLib.ExtensionsAndUtils;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Energy.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BottomPanelGrid : Grid
    {
        public const int NumberOfRows = 3;
        public const int NumberOfColumns = 4;

        /// <summary>
        /// Holds only the icons this class added, so clearing them leaves the grid's other children
        /// in place.
        /// </summary>
        readonly List<IconWidgetColored> addedIcons = new List<IconWidgetColored>();

        public BottomPanelGrid()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // A null context clears the grid; any value that is not this list type throws
            // InvalidCastException.
            var listOfIcons = (List<IconWidgetColored>)BindingContext;
            PopulateGrid(listOfIcons);
        }

        void PopulateGrid(List<IconWidgetColored> listOfIcons)
        {
            foreach (var oldIcon in addedIcons)
                Children.Remove(oldIcon);
            addedIcons.Clear();

            if (listOfIcons == null)
                return;

            var iconsEnumerator = listOfIcons.GetEnumerator();

            // Rows 1 to 3 and columns 1 to 3 are filled left to right, so at most nine icons show;
            // a list of 11 places items 0 to 8 and ignores the last two.
            for (int rowIndex = 1; rowIndex < NumberOfRows + 1; rowIndex++)
            {
                for (int columnIndex = 1; columnIndex < NumberOfColumns; columnIndex++)
                {
                    if (iconsEnumerator.MoveNext())
                    {
                        var iconWidget = iconsEnumerator.Current;
                        Children.Add(iconWidget, columnIndex, rowIndex);
                        addedIcons.Add(iconWidget);
                    }
                }
            }

            iconsEnumerator.TryDispose();
        }
    }
}
