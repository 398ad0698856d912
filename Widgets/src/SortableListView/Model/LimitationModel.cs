using ByMeLib.Enum;
using System;
using Widgets.ByMeListWidget.ByMeRowWidget;

namespace Widgets.SortableListView.Model
{
    /// <summary>
    /// Load Limitation Row Model
    /// </summary>
    public class LimitationModel : RowModel
    {
        /// <summary>
        /// Each field below is assigned only through SetProperty, so bindings on the row stay in
        /// step with the model.
        /// </summary>
        private LineState _lineState;
        private int _index;
        /// <summary>
        /// LoadId is a string and stays null until assigned, so bound views must cope with a null
        /// id.
        /// </summary>
        private string _loadId;
        /// <summary>
        /// Starts false, so the index is hidden until a caller turns it on.
        /// </summary>
        private bool _isIndexVisible;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="category"></param>
        public LimitationModel(RowCategory category = RowCategory.LOADS_LIMITATION_ROW) : base(category)
        {

        }

        /// <summary>
        /// Output or input states
        /// </summary>
        public LineState LineState
        {
            get => _lineState;
            set
            {
                SetProperty(ref _lineState, value);
            }
        }

        /// <summary>
        /// Load Limitation Index
        /// </summary>
        public int Index
        {
            get => _index;
            set
            {
                SetProperty(ref _index, value);
            }
        }

        /// <summary>
        /// Load Limitation Id
        /// </summary>
        public string LoadId
        {
            get => _loadId;
            set
            {
                SetProperty(ref _loadId, value);
            }
        }

        /// <summary>
        /// Determines whether an index is visible or not
        /// </summary>
        public bool IsIndexVisible
        {
            get => _isIndexVisible;
            set => SetProperty(ref _isIndexVisible, value);
        }
    }
}
