/*
 * Holds the bindable state of one list row: coloured text segments, HTML strings, margins, a
 * line-break mode, and visibility and enabled flags for up to three right-hand buttons. Every
 * settable property goes through SetProperty, which raises PropertyChanged only when the stored
 * value really changes. RawMainText derives plain text from the HTML main text or, failing that,
 * from the segment list. The automation IDs are built from that text. Derived members are computed
 * on each read and never announce changes themselves, so bound views only see them refresh when
 * something raises their names.
 */
using ByMeLib;
using ByMeLib.ExtensionsAndUtils;
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;

namespace Widgets.ByMeListWidget.ByMeRowWidget
{
    public class RowModel : INotifyPropertyChanged
    {
        #region Properties

        #region Variable properties

        private RowCategory _category;
        public RowCategory Category
        {
            get => _category;
            set => SetProperty(ref _category, value);
        }

        private int _idsf;
        public int Idsf
        {
            get => _idsf;
            set => SetProperty(ref _idsf, value);
        }

        private bool _isLoadingSpinnerVisible;
        public bool IsLoadingSpinnerVisible
        {
            get => _isLoadingSpinnerVisible;
            set => SetProperty(ref _isLoadingSpinnerVisible, value);
        }

        /// <summary>
        /// Each segment pairs a text run with its colour. SetProperty compares lists by reference,
        /// so adding to or editing the current list in place raises no notification. A new list
        /// must be assigned for bound views to update.
        /// </summary>
        private List<(string Text, Color TextColor)> _mainTextFormattedString;
        public List<(string Text, Color TextColor)> MainTextFormattedString
        {
            get => _mainTextFormattedString;
            set => SetProperty(ref _mainTextFormattedString, value);
        }

        private List<(string Text, Color TextColor)> _mainText;
        public List<(string Text, Color TextColor)> MainText
        {
            get => _mainText;
            set => SetProperty(ref _mainText, value);
        }

        private string _mainTextHtml;
        public string MainTextHtml
        {
            get => _mainTextHtml;
            set => SetProperty(ref _mainTextHtml, value);
        }

        private string _truncatedMainTextHtml;
        public string TruncatedMainTextHtml
        {
            get => _truncatedMainTextHtml;
            set => SetProperty(ref _truncatedMainTextHtml, value);
        }

        private List<(string Text, Color TextColor)> _mainTextMarquee;
        public List<(string Text, Color TextColor)> MainTextMarquee
        {
            get => _mainTextMarquee;
            set => SetProperty(ref _mainTextMarquee, value);
        }

        private List<(string Text, Color TextColor)> _description;
        public List<(string Text, Color TextColor)> Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        private string _descriptionHtml;
        public string DescriptionHtml
        {
            get => _descriptionHtml;
            set => SetProperty(ref _descriptionHtml, value);
        }

        private List<(string Text, Color TextColor)> _rightRowValue;
        public List<(string Text, Color TextColor)> RightRowValue
        {
            get => _rightRowValue;
            set => SetProperty(ref _rightRowValue, value);
        }

        private List<(string Text, Color TextColor)> _descriptionMarquee;
        public List<(string Text, Color TextColor)> DescriptionMarquee
        {
            get => _descriptionMarquee;
            set => SetProperty(ref _descriptionMarquee, value);
        }

        private bool _isDescriptionTextHtmlFormattedLableSingleLine;
        public bool IsDescriptionTextHtmlFormattedLableSingleLine
        {
            get => _isDescriptionTextHtmlFormattedLableSingleLine;
            set => SetProperty(ref _isDescriptionTextHtmlFormattedLableSingleLine, value);
        }

        private bool _isDisabled;
        public bool IsDisabled
        {
            get => _isDisabled;
            set => SetProperty(ref _isDisabled, value);
        }

        private bool _isDisabledHue;
        public bool IsDisabledHue
        {
            get => _isDisabledHue;
            set => SetProperty(ref _isDisabledHue, value);
        }

        private bool _isInputTransparent;
        public bool IsInputTransparent
        {
            get => _isInputTransparent;
            set => SetProperty(ref _isInputTransparent, value);
        }

        private bool _isEraseable;
        public bool IsEraseable
        {
            get => _isEraseable;
            set => SetProperty(ref _isEraseable, value);
        }

        private Thickness _titleMargin;
        public Thickness TitleMargin
        {
            get => _titleMargin;
            set => SetProperty(ref _titleMargin, value);
        }

        private Thickness _rightButtonMargin;
        public Thickness RightButtonMargin
        {
            get => _rightButtonMargin;
            set => SetProperty(ref _rightButtonMargin, value);
        }

        private Thickness _secondRightButtonMargin;
        public Thickness SecondRightButtonMargin
        {
            get => _secondRightButtonMargin;
            set => SetProperty(ref _secondRightButtonMargin, value);
        }

        private Thickness _descriptionMargin;
        public Thickness DescriptionMargin
        {
            get => _descriptionMargin;
            set => SetProperty(ref _descriptionMargin, value);
        }

        /// <summary>
        /// Starts as tail truncation, so a long description ends with an ellipsis unless a caller
        /// picks another mode.
        /// </summary>
        private LineBreakMode _descriptionLineBreakMode = LineBreakMode.TailTruncation;
        public LineBreakMode DescriptionLineBreakMode
        {
            get => _descriptionLineBreakMode;
            set => SetProperty(ref _descriptionLineBreakMode, value);
        }

        private bool _isRightButtonVisible;
        public bool IsRightButtonVisible
        {
            get => _isRightButtonVisible;
            set => SetProperty(ref _isRightButtonVisible, value);
        }

        /// <summary>
        /// The right buttons start hidden but enabled, so making one visible is enough for it to
        /// respond.
        /// </summary>
        private bool _isRightButtonEnabled = true;
        public bool IsRightButtonEnabled
        {
            get => _isRightButtonEnabled;
            set => SetProperty(ref _isRightButtonEnabled, value);
        }

        private bool _isSecondRightButtonVisible;
        public bool IsSecondRightButtonVisible
        {
            get => _isSecondRightButtonVisible;
            set => SetProperty(ref _isSecondRightButtonVisible, value);
        }

        private bool _isSecondRightButtonEnabled = true;
        public bool IsSecondRightButtonEnabled
        {
            get => _isSecondRightButtonEnabled;
            set => SetProperty(ref _isSecondRightButtonEnabled, value);
        }

        private bool _isThirdRightButtonVisible;
        public bool IsThirdRightButtonVisible
        {
            get => _isThirdRightButtonVisible;
            set => SetProperty(ref _isThirdRightButtonVisible, value);
        }

        private bool _isThirdRightButtonEnabled = true;
        public bool IsThirdRightButtonEnabled
        {
            get => _isThirdRightButtonEnabled;
            set => SetProperty(ref _isThirdRightButtonEnabled, value);
        }

        private bool _isThirdSceneryButtonVisible;
        public bool IsThirdSceneryButtonVisible
        {
            get => _isThirdSceneryButtonVisible;
            set => SetProperty(ref _isThirdSceneryButtonVisible, value);
        }

        private bool _isRightButtonActive;
        public bool IsRightButtonActive
        {
            get => _isRightButtonActive;
            set => SetProperty(ref _isRightButtonActive, value);
        }

        #endregion Variable properties

        #region Properties in telated to variable properties

        /// <summary>
        /// Read from a static device type rather than a backing field. These two flags never raise
        /// PropertyChanged and are evaluated only when a binding first reads them.
        /// </summary>
        public bool IsMobile => ByMeLib.Constants.UIMeasure.DeviceType == DeviceType.mobile;

        public bool NotIsMobile => ByMeLib.Constants.UIMeasure.DeviceType != DeviceType.mobile;

        #endregion Properties in telated to variable properties

        #region Methods related properties

        /// <summary>
        /// Plain-text form of the main text. Non-empty HTML wins over the segment list. For
        /// example, MainTextHtml "&lt;b&gt;Hi&lt;/b&gt; there" yields "Hi there" even when MainText
        /// is also set.
        /// </summary>
        public string RawMainText
        {
            get
            {
                if (!string.IsNullOrEmpty(_mainTextHtml))
                {
                    // A fresh document is parsed on every read, so frequent reads, for example
                    // through each automation ID, repeat the HTML parse.
                    var documentMainTextHtml = new HtmlDocument();
                    documentMainTextHtml.LoadHtml(_mainTextHtml);
                    var innerText = documentMainTextHtml.DocumentNode.InnerText;
                    return innerText;
                }
                else if (_mainText?.Count > 0)
                {
                    // Segments are joined with single spaces and their colours are dropped. For
                    // example, [("Total", red), ("12", black)] gives "Total 12".
                    var mainText = string.Join(" ", _mainText.Select(x => x.Text));
                    return mainText;
                }

                // Reached when there is no HTML and MainText is null or empty. The
                // null-conditional comparison is false for a null list, so neither case throws.
                return string.Empty;
            }
        }

        #endregion Methods related properties

        #region UI Automation ID

        /// <summary>
        /// Each ID is rebuilt on read from the current main text, so it follows later text changes.
        /// However, no PropertyChanged is raised for it when the text changes.
        /// </summary>
        public string RightButtonAutomationId => BuildAutomationId("RightButton");

        public string SecondRightButtonAutomationId => BuildAutomationId("SecondRightButton");

        public string ThirdRightButtonAutomationId => BuildAutomationId("ThirdRightButton");

        public string LeftButtonAutomationId => BuildAutomationId("LeftButton");

        public string LeftIconAutomationId => BuildAutomationId("LeftIcon");

        public string LeftIconFullSizeAutomationId => BuildAutomationId("LeftIconFullSize");

        public string LeftSquareIconAutomationId => BuildAutomationId("LeftSquareIcon");

        /// <summary>
        /// GetType().Name gives the runtime type, so a derived row class puts its own name in the
        /// prefix. The result has the form "TypeName_Control (id)", where the bracketed part comes
        /// from ToStringId applied to RawMainText.
        /// </summary>
        private string BuildAutomationId(string control) => $"{GetType().Name}_{control} ({RawMainText.ToStringId()})";

        #endregion

        #endregion Properties

        #region Constructors

        public RowModel()
        {
        }

        /// <summary>
        /// Goes through the property setter, so PropertyChanged fires, but nothing can have
        /// subscribed yet during construction.
        /// </summary>
        public RowModel(RowCategory category)
        {
            Category = category;
        }

        #endregion Constructors

        /// <summary>
        /// Compares with the default equality comparer for T. Thickness and bool compare by value,
        /// while lists compare by reference. An equal value returns early, so neither onChanged nor
        /// the notification runs. Otherwise the order is: store the value, run the callback, then
        /// notify. Listeners therefore see any state that onChanged updates. CallerMemberName fills
        /// propertyName with the calling property's name when it is omitted.
        /// </summary>
        protected void SetProperty<T>(ref T backingStore, T value, Action onChanged = null, [CallerMemberName] string propertyName = "")
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
            {
                return;
            }
            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
        }

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public, so outside code can raise a notification for derived members such as RawMainText
        /// or the automation IDs, which no setter announces.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call skips raising when no handler is attached. The event
            // arguments carry only the property name, so handlers re-read the value from this
            // object.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
