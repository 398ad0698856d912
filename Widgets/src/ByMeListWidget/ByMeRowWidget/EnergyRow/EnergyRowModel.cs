namespace Widgets.ByMeListWidget.ByMeRowWidget.EnergyRow
{
    /// <summary>
    /// Row data of a monitored energy line, tagged ENERGY_ROW: its icon, and its reading in
    /// RightRowValue.
    /// </summary>
    public class EnergyRowModel : RowModel
    {
        private string _leftIconImage;
        public string LeftIconImage
        {
            get => _leftIconImage;
            set => SetProperty(ref _leftIconImage, value);
        }

        public EnergyRowModel() : base(RowCategory.ENERGY_ROW)
        {
        }
    }
}
