namespace Widgets.ByMeListWidget.ByMeRowWidget.SceneryRow
{
    /// <summary>
    /// Row data for one scenery, tagged SCENERY_ROW.
    /// </summary>
    public class SceneryRowModel : RowModel
    {
        private int _idSf;
        public int IdSf
        {
            get => _idSf;
            set => SetProperty(ref _idSf, value);
        }

        /// <summary>A locked scenery can be neither deleted nor edited.</summary>
        private bool _isLocked;
        public bool IsLocked
        {
            get => _isLocked;
            set => SetProperty(ref _isLocked, value);
        }

        /// <summary>Whether a key of a physical button starts this scenery.</summary>
        private bool _isButtonAssociated;
        public bool IsButtonAssociated
        {
            get => _isButtonAssociated;
            set => SetProperty(ref _isButtonAssociated, value);
        }

        public SceneryRowModel() : base(RowCategory.SCENERY_ROW)
        {
            IsRightButtonVisible = true;
            IsSecondRightButtonVisible = true;
        }
    }
}
