using ByMeLib.Helper;
using ByMeLib.SFUtils;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.ByMeListWidget.ByMeRowWidget.SensorRow
{
    /// <summary>
    /// Row data of one sensor, tagged SENSOR_ROW: its name, its icon (the SVG named after its
    /// sstype) coloured by its alarm state (red in alarm, yellow in alarm memory, white otherwise),
    /// and a right button that opens the page setting the sensor's alert threshold.
    /// </summary>
    public partial class SensorsRowModel : RowModel
    {
        public SensorData SensorData { get; private set; }

        private string _mainText;
        public new string MainText
        {
            get => _mainText;
            set => SetProperty(ref _mainText, value);
        }

        private string _description;
        public new string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        private string _leftIconImage;
        public string LeftIconImage
        {
            get => _leftIconImage;
            set => SetProperty(ref _leftIconImage, value);
        }

        private Color _leftIconImageColor = Color.White;
        public Color LeftIconImageColor
        {
            get => _leftIconImageColor;
            set => SetProperty(ref _leftIconImageColor, value);
        }

        private string _rightButtonIconCategory = "SS_list_calibra";
        public string RightButtonIconCategory
        {
            get => _rightButtonIconCategory;
            set => SetProperty(ref _rightButtonIconCategory, value);
        }

        private Color _rightButtonBackgroundColor = UIHelper.IconGrayBackground;
        public Color RightButtonBackgroundColor
        {
            get => _rightButtonBackgroundColor;
            set => SetProperty(ref _rightButtonBackgroundColor, value);
        }

        private string _secondRightButtonIconCategory;
        public string SecondRightButtonIconCategory
        {
            get => _secondRightButtonIconCategory;
            set => SetProperty(ref _secondRightButtonIconCategory, value);
        }

        private Color _secondRightButtonBackgroundColor = UIHelper.IconGrayBackground;
        public Color SecondRightButtonBackgroundColor
        {
            get => _secondRightButtonBackgroundColor;
            set => SetProperty(ref _secondRightButtonBackgroundColor, value);
        }

        private Color _secondRightButtonForegroundColor = Color.White;
        public Color SecondRightButtonForegroundColor
        {
            get => _secondRightButtonForegroundColor;
            set => SetProperty(ref _secondRightButtonForegroundColor, value);
        }

        public SensorsRowModel(SensorData sensorData) : base(RowCategory.SENSOR_ROW)
        {
            IsRightButtonVisible = true;
            Update(sensorData);
        }

        /// <summary>Shows the sensor's new data.</summary>
        public void Update(SensorData sensorData)
        {
            SensorData = sensorData;
            Idsf = sensorData.SfId;
            MainText = sensorData.Sf.Name;
            LeftIconImage = sensorData.SsType;
            LeftIconImageColor = sensorData.AlarmActive switch
            {
                ItemsState.Alarm => Color.Red,
                ItemsState.AlarmMemory => UIHelper.Yellow,
                _ => Color.White
            };
        }

        /// <summary>The right button opens the sensor's alert threshold page; other buttons do nothing.</summary>
        public void OnButtonPressed(RowButton button)
        {
            if (button == RowButton.RightButton)
                OpenSetPointPage();
        }

        /// <summary>Opens the page setting the sensor's alert threshold (SensorsRowModel.SetPoint.cs).</summary>
        partial void OpenSetPointPage();
    }
}
