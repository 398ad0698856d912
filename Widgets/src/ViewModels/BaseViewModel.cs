/*
 * Base view model for Xamarin.Forms pages. It holds bindable state for busy and spinner flags, a
 * top bar (title, coloured text, icons, commands, visibility mask) and layout sizes. Every
 * bindable setter goes through SetProperty, which stores the value and raises PropertyChanged only
 * when the value differs. The constructor loads localized strings, fixes IsMts from the device
 * type, builds the date-format dictionary and subscribes to culture-change messages, which rebuild
 * that dictionary; the finalizer unsubscribes. SetSize fills the size properties from the page
 * width, the page height and UIMeasure, only once per instance.
 */
using ByMeLib.Resx;
using Comm.Common;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using static ByMeLib.Constants;
using System;
using Xamarin.Forms;
using System.Collections.Generic;
using static ByMeLib.DeviceTypeExtension;

namespace Widgets.ViewModels
{
    public partial class BaseViewModel : BindableObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Replaced by a new two-entry dictionary in InitDateFormat, both at construction and on
        /// each culture change; setting it raises no change notification.
        /// </summary>
        public IDictionary<DateFormat, string> Dates { get; set; }

        /// <summary>
        /// Pairs of a text segment and its colour. List equality is by reference, so adding to or
        /// editing the existing list in place raises no notification; only assigning a different
        /// list does.
        /// </summary>
        protected List<(string, Color)> _topBarFormattedCenteredText;
        public List<(string, Color)> TopBarFormattedCenteredText

        {
            get => _topBarFormattedCenteredText;
            set => SetProperty(ref _topBarFormattedCenteredText, value);
        }

        public BaseViewModel()
        {
            // Must run before InitDateFormat, which reads its entries through this object's
            // indexer.
            LocalizedStrings = new LocalizedResources(typeof(AppResources), Languages.CurrentLanguage);
            // Computed once here and never refreshed, unlike IsMobile and the tablet properties,
            // which read the device type on every access.
            IsMts = ByMeLib.DeviceTypeExtension.IsMts(UIMeasure.DeviceType);
            InitDateFormat();
            // The empty message key and the sender type object must match the publisher's
            // exactly, or OnCultureChanged never fires.
            Xamarin.Forms.MessagingCenter.Subscribe<object, ByMeLib.Resx.CultureChangedMessage>(this, string.Empty, OnCultureChanged);

        }

        /// <summary>
        /// Removes the subscription made in the constructor; it is keyed by this instance and the
        /// same empty message key.
        /// </summary>
        ~BaseViewModel()
        {
            // An exception escaping a finalizer would terminate the process, so any failure is
            // handed to TraceException instead.
            try
            {
                Xamarin.Forms.MessagingCenter.Unsubscribe<object, ByMeLib.Resx.CultureChangedMessage>(this, string.Empty);
            }
            catch (Exception ex)
            {
                ex.TraceException(true);
            }
        }

        /// <summary>
        /// Starts as a zero thickness on all four sides until PaddingNumber is set.
        /// </summary>
        Thickness _paddingNumber = new Thickness(0, 0, 0, 0);

        #region Data
        bool _isBusy;
        bool _isGridVisible;
        bool _isSpinnerVisible;

        public bool IsBusy
        {
            get { return _isBusy; }
            set { SetProperty(ref _isBusy, value); }
        }

        public bool IsGridVisible
        {
            get { return _isGridVisible; }
            set { SetProperty(ref _isGridVisible, value); }
        }

        public bool IsSpinnerVisible
        {
            get { return _isSpinnerVisible; }
            set { SetProperty(ref _isSpinnerVisible, value); }
        }

        public LocalizedResources LocalizedStrings { get; }
        #endregion

        #region HeaderData
        /// <summary>
        /// Resolved from the current MainPage on every read, so it follows whatever page is main at
        /// call time; it throws if there is no Application or MainPage yet.
        /// </summary>
        public Xamarin.Forms.INavigation Navigation => Application.Current.MainPage.Navigation;

        ICommand _leftButtonTopBarTapped;
        public ICommand LeftButtonTopBarTapped
        {
            get { return _leftButtonTopBarTapped; }
            set { SetProperty(ref _leftButtonTopBarTapped, value); }
        }

        ICommand _rightButtonTopBarTapped;
        public ICommand RightButtonTopBarTapped
        {
            get { return _rightButtonTopBarTapped; }
            set { SetProperty(ref _rightButtonTopBarTapped, value); }
        }

        /// <summary>
        /// Plain object with no type check; any value, including null, is stored and notified when
        /// it changes.
        /// </summary>
        object _rightButtonCommandParameter;
        public object RightButtonCommandParameter
        {
            get { return _rightButtonCommandParameter; }
            set { SetProperty(ref _rightButtonCommandParameter, value); }
        }

        ICommand _ambientButtonTopBarTapped;
        public ICommand AmbientButtonTopBarTapped
        {
            get { return _ambientButtonTopBarTapped; }
            set { SetProperty(ref _ambientButtonTopBarTapped, value); }
        }

        ICommand _exportDataButtonTopBarTapped;
        public ICommand ExportDataButtonTopBarTapped
        {
            get { return _exportDataButtonTopBarTapped; }
            set { SetProperty(ref _exportDataButtonTopBarTapped, value); }
        }

        string _title;
        /// <summary>
        /// Virtual so subclasses can override it; an override that skips this getter also skips the
        /// backing field and its notification.
        /// </summary>
        public virtual string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        List<(string, Color)> _coloredTitle;
        /// <summary>
        /// Same reference-equality rule as TopBarFormattedCenteredText: changing the list in place
        /// raises nothing.
        /// </summary>
        public virtual List<(string, Color)> ColoredTitle
        {
            get { return _coloredTitle; }
            set { SetProperty(ref _coloredTitle, value); }
        }

        string _topBarVisibilityMask;
        public string TopBarVisibilityMask
        {
            get { return _topBarVisibilityMask; }
            set { SetProperty(ref _topBarVisibilityMask, value); }
        }

        string _topBarSvgLeftImage;
        public string TopBarSVGLeftImage
        {
            get { return _topBarSvgLeftImage; }
            set { SetProperty(ref _topBarSvgLeftImage, value); }
        }

        string _topBarSvgRightImage;
        public string TopBarSVGRightImage
        {
            get { return _topBarSvgRightImage; }
            set { SetProperty(ref _topBarSvgRightImage, value); }
        }

        bool _topBarSvgRightImageColorFilterDisabled;
        public bool TopBarSVGRightImageColorFilterDisabled
        {
            get { return _topBarSvgRightImageColorFilterDisabled; }
            set { SetProperty(ref _topBarSvgRightImageColorFilterDisabled, value); }
        }
        #endregion

        #region Dimensions 

        /// <summary>
        /// Set by SetSize to 5.3% of the page height, truncated.
        /// </summary>
        int _margin;
        public int Margin
        {  
            get { return _margin; }
            set { SetProperty(ref _margin, value); }
        }
        /// <summary>
        /// Once true, SetSize does nothing; set it back to false to let a later SetSize call
        /// recompute every size.
        /// </summary>
        public bool IsSizeSetted { get; set; }

        public bool IsMts { get; set; }
        public bool IsMobile => ByMeLib.Constants.UIMeasure.DeviceType == ByMeLib.DeviceType.mobile;
        public bool IsTablet4_3 => ByMeLib.Constants.UIMeasure.DeviceType == ByMeLib.DeviceType.tablet4_3;
        public bool IsTablet16_9 => ByMeLib.Constants.UIMeasure.DeviceType == ByMeLib.DeviceType.tablet16_9;
        /// <summary>
        /// True for either tablet aspect ratio.
        /// </summary>
        public bool IsTablet { get => IsTablet4_3 || IsTablet16_9; }
        /// <summary>
        /// True for every device type other than mobile, not only the two tablet types.
        /// </summary>
        public bool NotIsMobile => ByMeLib.Constants.UIMeasure.DeviceType != ByMeLib.DeviceType.mobile;

        bool _acceptButtonVisible;
        public bool AcceptButtonVisible
        {
            get { return _acceptButtonVisible; }
            set { SetProperty(ref _acceptButtonVisible, value); }
        }

        int _bottomButton;
        public int BottomButton
        {
            get { return _bottomButton; }
            set { SetProperty(ref _bottomButton, value); }
        }
        int _bottomButtonHeight;
        public int BottomButtonHeight
        {
            get { return _bottomButtonHeight; }
            set { SetProperty(ref _bottomButtonHeight, value); }
        }

        int _bottomButtonWidth;
        public int BottomButtonWidth
        {
            get { return _bottomButtonWidth; }
            set { SetProperty(ref _bottomButtonWidth, value); }
        }

        /// <summary>
        /// Read fresh on each access and never notified, so a binding shows the colour current when
        /// it was evaluated.
        /// </summary>
        public Color MainColor
        {
            get
            {
                return ByMeLib.Constants.Colors.GetMainColor();
            }
        }

        int _textSize;
        public int TextSize
        {
            get { return _textSize; }
            set { SetProperty(ref _textSize, value); }
        }
        int _titleSize;
        public int TitleSize
        {
            get { return _titleSize; }
            set { SetProperty(ref _titleSize, value); }
        }

        double _subtitleWidth;
        public double SubtitleWidth
        {
            get { return _subtitleWidth; }
            set { SetProperty(ref _subtitleWidth, value); }
        }

        int _smallTextSize;
        public int SmallTextSize
        {
            get { return _smallTextSize; }
            set { SetProperty(ref _smallTextSize, value); }
        }

        int _headerHeight;
        public int HeaderHeight
        {
            get { return _headerHeight; }
            set { SetProperty(ref _headerHeight, value); }
        }

        int _footerHeight;
        public int FooterHeight
        {
            get { return _footerHeight; }
            set { SetProperty(ref _footerHeight, value); }
        }

        int _marginGridDetails;
        public int MarginGridDetails
        {
            get { return _marginGridDetails; }
            set { SetProperty(ref _marginGridDetails, value); }
        }

        int _marginRightGridDetails;
        public int MarginRightGridDetails
        {
            get { return _marginRightGridDetails; }
            set { SetProperty(ref _marginRightGridDetails, value); }
        }

        int _marginLeftGridDetails;
        public int MarginLeftGridDetails
        {
            get { return _marginLeftGridDetails; }
            set { SetProperty(ref _marginLeftGridDetails, value); }
        }

        int _marginTopGridDetails;
        public int MarginTopGridDetails
        {
            get { return _marginTopGridDetails; }
            set { SetProperty(ref _marginTopGridDetails, value); }
        }

        int _marginBottomGridDetails;
        public int MarginBottomGridDetails
        {
            get { return _marginBottomGridDetails; }
            set { SetProperty(ref _marginBottomGridDetails, value); }
        }

        int _entryCellWidth;
        public int EntryCellWidth
        {
            get { return _entryCellWidth; }
            set { SetProperty(ref _entryCellWidth, value); }
        }

        public Thickness PaddingNumber
        {
            get { return _paddingNumber; }
            set { SetProperty(ref _paddingNumber, value); }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            set { SetProperty(ref _isLoading, value); }
        }

        bool _isLoading;

        string _description;


        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value); }
        }

        /// <summary>
        /// All casts truncate toward zero. Example with width 800 and height 1280: Margin =
        /// (int)67.84 = 67, EntryCellWidth = 240, MarginGridDetails = MarginRightGridDetails = 40,
        /// SubtitleWidth = 800 minus twice HorizontalMarginGrid. The left, top and bottom grid
        /// margins are left as they are.
        /// </summary>
        public void SetSize(double width, double height)
        {
            if (!IsSizeSetted)
            {
                // Each assignment goes through its setter, so bound views get one notification per
                // property that actually changes.
                Margin = (int)(0.053 * height);
                BottomButtonHeight = (int)UIMeasure.FooterHeight;
                BottomButtonWidth = (int)UIMeasure.FooterCellWidth;

                TextSize = (int)UIMeasure.MediumFontSize_Default;
                TitleSize = (int)UIMeasure.BigFontSize_Default;
                SmallTextSize = (int)UIMeasure.SmallFontSize_Default;

                HeaderHeight = (int)UIMeasure.HeaderHeight;
                FooterHeight = (int)UIMeasure.FooterHeight;

                EntryCellWidth = (int)(0.3 * width);
                // The chained assignment calls both setters with the same value, and each raises
                // its own notification.
                MarginGridDetails = MarginRightGridDetails = (int)(width * 0.05);
                SubtitleWidth = width - UIMeasure.HorizontalMarginGrid * 2;

                IsSizeSetted = true;
            }
        }

        #endregion
        /// <summary>
        /// Both arguments are ignored; the message only triggers a rebuild of Dates.
        /// </summary>
        void OnCultureChanged(object arg1, ByMeLib.Resx.CultureChangedMessage arg2)
        {
            InitDateFormat();
        }


        #region INotifyPropertyChanged
        /// <summary>
        /// Reads the two uppercase date-format strings from LocalizedStrings and maps them to the
        /// two DateFormat keys; no other format gets an entry.
        /// </summary>
        void InitDateFormat()
        {

            Dates = new Dictionary<ByMeLib.Constants.DateFormat, string>
            {
                {  DateFormat.GGMMAA, LocalizedStrings[ "DateFormat1Uppercase"] },
                {  DateFormat.MMGGAA, LocalizedStrings[ "DateFormat2Uppercase"] },
            };
        }

        /// <summary>
        /// CallerMemberName fills propertyName with the calling setter's name, so setters pass only
        /// the field and the value. If the value is equal, it returns early, and neither onChanged
        /// nor the event runs. Otherwise the field is written first, then onChanged runs, then
        /// listeners are notified, so both the callback and the listeners see the new value.
        /// </summary>
        protected void SetProperty<T>(
            ref T backingStore, T value,
            Action onChanged = null,
            [CallerMemberName]string propertyName = "")
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return;

            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        public void OnPropertyChanged(string propertyName)
        {
            // Copies the delegate to a local first, so a handler removed between the null check
            // and the call cannot cause a null dereference.
            var changed = PropertyChanged;
            if (changed == null)
                return;

            // Sends this instance as the sender, with the property name that SetProperty received.
            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

    }
}
