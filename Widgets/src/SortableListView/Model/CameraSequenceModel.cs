using System;
using Widgets.ByMeListWidget.ByMeRowWidget;

namespace Widgets.SortableListView.Model
{
    /// <summary>
    /// CameraSequenceRow Model
    /// </summary>
    public class CameraSequenceModel : RowModel
    {
        /// <summary>
        /// Fields are written only through SetProperty in the setters below, so that bound rows see
        /// each change.
        /// </summary>
        private bool _isEnable;
        private int _index;
        /// <summary>
        /// SFId is a plain int and holds zero until a value is assigned.
        /// </summary>
        private int _sfId;
        /// <summary>
        /// Starts false, so the index stays hidden until a caller sets this.
        /// </summary>
        private bool _isIndexVisible;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="category"></param>
        public CameraSequenceModel(RowCategory category = RowCategory.CAMERASEQUENCE_ROW) : base(category)
        {

        }

        /// <summary>
        /// Enabled state
        /// </summary>
        public bool IsEnable
        {
            get => _isEnable;
            set
            {
                SetProperty(ref _isEnable, value);
            }
        }

        /// <summary>
        /// Camera sequence index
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
        /// Id in SmartFrog
        /// </summary>
        public int SFId
        {
            get => _sfId;
            set
            {
                SetProperty(ref _sfId, value);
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
