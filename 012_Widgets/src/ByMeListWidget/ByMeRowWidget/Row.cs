using System.Collections.Generic;
using Widgets.ByMeListWidget.ByMeRowWidget.FastCellReusabelRowView;
using Widgets.CustomButton;
using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget
{
    /// <summary>
    /// Cell of a ByMeList showing a RowModel in a FastCellReusableRowView: title and description texts,
    /// left icon and up to three right buttons, whose taps reach the list as ByMeRowIconTapped. Each row
    /// kind sets its icons and bindings in InitializeCell.
    /// </summary>
    public class Row : ViewCell
    {
        public Row()
        {
            FastCellReusableRowView = new FastCellReusableRowView();
            View = FastCellReusableRowView;
            RightButton.Clicked += (s, e) => RightButton_Clicked(s, e);
            SecondRightButton.Clicked += (s, e) => SecondRightButton_Clicked(s, e);
            ThirdRightButton.Clicked += (s, e) => ThirdButtonClicked(s, e);
            InitializeCell();
        }

        public FastCellReusableRowView FastCellReusableRowView { get; }

        protected CircularButton LeftButton => FastCellReusableRowView.LeftButton;
        protected SvgButton LeftIcon => FastCellReusableRowView.LeftIcon;
        protected CircularButton RightButton => FastCellReusableRowView.RightButton;
        protected CircularButton SecondRightButton => FastCellReusableRowView.SecondRightButton;
        protected CircularButton ThirdRightButton => FastCellReusableRowView.ThirdRightButton;
        protected StackLayout TestiLayout => FastCellReusableRowView.TestiLayout;
        protected ByMeSkCanvasView BorderView => FastCellReusableRowView.BorderView;
        protected BoxView MaskView => FastCellReusableRowView.MaskView;
        protected Label DescriptionText => FastCellReusableRowView.DescriptionText;

        /// <summary>Binds the parts every row shows to the RowModel.</summary>
        protected virtual void InitializeCell()
        {
            RightButton.SetBinding(VisualElement.IsVisibleProperty, nameof(RowModel.IsRightButtonVisible));
            RightButton.SetBinding(VisualElement.IsEnabledProperty, nameof(RowModel.IsRightButtonEnabled));
            SecondRightButton.SetBinding(VisualElement.IsVisibleProperty, nameof(RowModel.IsSecondRightButtonVisible));
            SecondRightButton.SetBinding(VisualElement.IsEnabledProperty, nameof(RowModel.IsSecondRightButtonEnabled));
            ThirdRightButton.SetBinding(VisualElement.IsVisibleProperty, nameof(RowModel.IsThirdRightButtonVisible));
            ThirdRightButton.SetBinding(VisualElement.IsEnabledProperty, nameof(RowModel.IsThirdRightButtonEnabled));
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext is RowModel model)
            {
                Fill(FastCellReusableRowView.MainFormattedString, model.MainText);
                Fill(FastCellReusableRowView.DescriptionFormattedString, model.Description);
            }
        }

        static void Fill(FormattedString formatted, List<(string Text, Color TextColor)> spans)
        {
            if (formatted == null)
                return;
            formatted.Spans.Clear();
            if (spans == null)
                return;
            foreach (var (text, color) in spans)
                formatted.Spans.Add(new Span { Text = text, TextColor = color });
        }

        protected virtual void RightButton_Clicked(object sender, EventArgsButtonClicked e) => Tapped(sender, RowButton.RightButton);

        protected virtual void SecondRightButton_Clicked(object sender, EventArgsButtonClicked e) => Tapped(sender, RowButton.SecondRightButton);

        protected virtual void ThirdButtonClicked(object sender, EventArgsButtonClicked e) => Tapped(sender, RowButton.ThirdRightButton);

        void Tapped(object sender, RowButton button) =>
            (Parent as ByMeList)?.ByMeList_IconTapped(sender, new ByMeRowIconTapped(button));
    }
}
