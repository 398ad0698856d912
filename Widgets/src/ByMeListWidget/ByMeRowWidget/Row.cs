using System.Collections.Generic;
using ByMeLib.Rows;
using Widgets.ByMeListWidget.ByMeRowWidget.FastCellReusabelRowView;
using Widgets.Common;
using Widgets.CustomButton;
using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget
{
    /// <summary>
    /// Cell of a ByMeList showing a RowModel in a FastCellReusableRowView: title and description
    /// texts, left icon and up to three right buttons, whose taps reach the list as
    /// ByMeRowIconTapped. Each row kind sets its icons and bindings in InitializeCell.
    /// </summary>
    public class Row : ByMeRow
    {
        public Row()
        {
            FastCellReusableRowView = new FastCellReusableRowView();
            View = FastCellReusableRowView;
            RightButton.Clicked += (s, e) => RightButton_Clicked(s, e);
            SecondRightButton.Clicked += (s, e) => SecondRightButton_Clicked(s, e);
            ThirdRightButton.Clicked += (s, e) => ThirdButtonClicked(s, e);
            PrepareCell();
        }

        public FastCellReusableRowView FastCellReusableRowView { get; }

        protected CircularButton LeftButton => FastCellReusableRowView.LeftButton;
        protected SvgButton LeftIcon => FastCellReusableRowView.LeftIcon;
        protected SvgFullSize LeftIconFullSize => FastCellReusableRowView.LeftIconFullSize;
        protected SvgButton RightIcon => FastCellReusableRowView.RightIcon;
        protected SvgButton ThirdRightIcon => FastCellReusableRowView.ThirdRightIcon;
        protected CircularButton RightButton => FastCellReusableRowView.RightButton;
        protected CircularButton SecondRightButton => FastCellReusableRowView.SecondRightButton;
        protected CircularButton ThirdRightButton => FastCellReusableRowView.ThirdRightButton;
        protected Label RightRowText => FastCellReusableRowView.RightRowText;
        protected StackLayout TestiLayout => FastCellReusableRowView.TestiLayout;
        protected ByMeSkCanvasView BorderView => FastCellReusableRowView.BorderView;
        protected BoxView MaskView => FastCellReusableRowView.MaskView;
        protected Label Title => FastCellReusableRowView.Title;
        protected Label DescriptionText => FastCellReusableRowView.DescriptionText;
        protected HtmlFormattedLabel TitleHtml => FastCellReusableRowView.TitleHtml;
        protected HtmlFormattedLabel DescriptionTextHtml => FastCellReusableRowView.DescriptionTextHtml;
        protected MarqueeHtmlFormattedLabel DescriptionMarqueeHtml => FastCellReusableRowView.DescriptionMarqueeHtml;

        #region Texts of the RowModel

        public static readonly BindableProperty MainTextProperty = BindableProperty.Create(
            nameof(MainText), typeof(List<(string Text, Color TextColor)>), typeof(Row), null,
            propertyChanged: (b, o, n) => Fill(((Row)b).FastCellReusableRowView.MainFormattedString, n));

        public List<(string Text, Color TextColor)> MainText
        {
            get => (List<(string Text, Color TextColor)>)GetValue(MainTextProperty);
            set => SetValue(MainTextProperty, value);
        }

        /// <summary>The same title as MainText, under the name some lists set it by.</summary>
        public static readonly BindableProperty MainTextFormattedStringProperty = BindableProperty.Create(
            nameof(MainTextFormattedString), typeof(List<(string Text, Color TextColor)>), typeof(Row), null,
            propertyChanged: (b, o, n) => Fill(((Row)b).FastCellReusableRowView.MainFormattedString, n));

        public List<(string Text, Color TextColor)> MainTextFormattedString
        {
            get => (List<(string Text, Color TextColor)>)GetValue(MainTextFormattedStringProperty);
            set => SetValue(MainTextFormattedStringProperty, value);
        }

        public static readonly BindableProperty DescriptionProperty = BindableProperty.Create(
            nameof(Description), typeof(List<(string Text, Color TextColor)>), typeof(Row), null,
            propertyChanged: (b, o, n) => Fill(((Row)b).FastCellReusableRowView.DescriptionFormattedString, n));

        public List<(string Text, Color TextColor)> Description
        {
            get => (List<(string Text, Color TextColor)>)GetValue(DescriptionProperty);
            set => SetValue(DescriptionProperty, value);
        }

        /// <summary>A scrolling description, shown in place of the plain one while it is set.</summary>
        public static readonly BindableProperty DescriptionMarqueeProperty = BindableProperty.Create(
            nameof(DescriptionMarquee), typeof(List<(string Text, Color TextColor)>), typeof(Row), null,
            propertyChanged: OnDescriptionMarqueeChanged);

        public List<(string Text, Color TextColor)> DescriptionMarquee
        {
            get => (List<(string Text, Color TextColor)>)GetValue(DescriptionMarqueeProperty);
            set => SetValue(DescriptionMarqueeProperty, value);
        }

        static void OnDescriptionMarqueeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var row = (Row)bindable;
            var spans = newValue as List<(string Text, Color TextColor)>;
            var formatted = new FormattedString();
            Fill(formatted, spans);
            row.DescriptionMarqueeHtml.FormattedText = formatted;
            row.DescriptionMarqueeHtml.IsVisible = spans != null;
            row.DescriptionText.IsVisible = spans == null;
        }

        /// <summary>An HTML title, shown in place of the plain one while it is not empty.</summary>
        public static readonly BindableProperty MainTextHtmlProperty = BindableProperty.Create(
            nameof(MainTextHtml), typeof(string), typeof(Row), null,
            propertyChanged: (b, o, n) => ((Row)b).ShowHtml(((Row)b).TitleHtml, ((Row)b).Title, (string)n));

        public string MainTextHtml
        {
            get => (string)GetValue(MainTextHtmlProperty);
            set => SetValue(MainTextHtmlProperty, value);
        }

        /// <summary>An HTML description, shown in place of the plain one while it is not
        /// empty.</summary>
        public static readonly BindableProperty DescriptionHtmlProperty = BindableProperty.Create(
            nameof(DescriptionHtml), typeof(string), typeof(Row), null,
            propertyChanged: (b, o, n) => ((Row)b).ShowHtml(((Row)b).DescriptionTextHtml, ((Row)b).DescriptionText, (string)n));

        public string DescriptionHtml
        {
            get => (string)GetValue(DescriptionHtmlProperty);
            set => SetValue(DescriptionHtmlProperty, value);
        }

        /// <summary>A value shown at the right end of the row while it is set.</summary>
        public static readonly BindableProperty RightRowValueProperty = BindableProperty.Create(
            nameof(RightRowValue), typeof(List<(string Text, Color TextColor)>), typeof(Row), null,
            propertyChanged: OnRightRowValueChanged);

        public List<(string Text, Color TextColor)> RightRowValue
        {
            get => (List<(string Text, Color TextColor)>)GetValue(RightRowValueProperty);
            set => SetValue(RightRowValueProperty, value);
        }

        static void OnRightRowValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var row = (Row)bindable;
            var spans = newValue as List<(string Text, Color TextColor)>;
            var formatted = new FormattedString();
            Fill(formatted, spans);
            row.RightRowText.FormattedText = formatted;
            row.RightRowText.IsVisible = spans != null;
        }

        void ShowHtml(Label html, Label plain, string text)
        {
            var hasHtml = !string.IsNullOrEmpty(text);
            html.Text = text;
            html.IsVisible = hasHtml;
            plain.IsVisible = !hasHtml;
        }

        static void Fill(FormattedString formatted, object value)
        {
            if (formatted == null)
                return;
            formatted.Spans.Clear();
            if (!(value is List<(string Text, Color TextColor)> spans))
                return;
            foreach (var (text, color) in spans)
                formatted.Spans.Add(new Span { Text = text, TextColor = color });
        }

        #endregion

        /// <summary>Binds the parts every row shows to the RowModel.</summary>
        protected override void InitializeCell()
        {
            SetBinding(MainTextProperty, new Binding(nameof(RowModel.MainText)));
            SetBinding(MainTextFormattedStringProperty, new Binding(nameof(RowModel.MainTextFormattedString)));
            SetBinding(DescriptionProperty, new Binding(nameof(RowModel.Description)));
            SetBinding(MainTextHtmlProperty, new Binding(nameof(RowModel.MainTextHtml)));
            SetBinding(DescriptionHtmlProperty, new Binding(nameof(RowModel.DescriptionHtml)));
            SetBinding(RightRowValueProperty, new Binding(nameof(RowModel.RightRowValue)));
            DescriptionTextHtml.SetBinding(HtmlFormattedLabel.IsSingleLineProperty, nameof(RowModel.IsDescriptionTextHtmlFormattedLableSingleLine));
            RightButton.SetBinding(VisualElement.IsVisibleProperty, nameof(RowModel.IsRightButtonVisible));
            RightButton.SetBinding(VisualElement.IsEnabledProperty, nameof(RowModel.IsRightButtonEnabled));
            SecondRightButton.SetBinding(VisualElement.IsVisibleProperty, nameof(RowModel.IsSecondRightButtonVisible));
            SecondRightButton.SetBinding(VisualElement.IsEnabledProperty, nameof(RowModel.IsSecondRightButtonEnabled));
            ThirdRightButton.SetBinding(VisualElement.IsVisibleProperty, nameof(RowModel.IsThirdRightButtonVisible));
            ThirdRightButton.SetBinding(VisualElement.IsEnabledProperty, nameof(RowModel.IsThirdRightButtonEnabled));
        }

        protected virtual void RightButton_Clicked(object sender, EventArgsButtonClicked e) => Tapped(sender, RowButton.RightButton);

        protected virtual void SecondRightButton_Clicked(object sender, EventArgsButtonClicked e) => Tapped(sender, RowButton.SecondRightButton);

        protected virtual void ThirdButtonClicked(object sender, EventArgsButtonClicked e) => Tapped(sender, RowButton.ThirdRightButton);

        /// <summary>Raises the tap on the list showing this row; a row outside a ByMeList raises
        /// nothing.</summary>
        protected void Tapped(object sender, RowButton button) => Tapped(sender, new ByMeRowIconTapped(button));

        protected void Tapped(object sender, ByMeRowIconTapped e) => (Parent as ByMeList)?.ByMeList_IconTapped(sender, e);
    }
}
