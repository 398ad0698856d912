/*
 * Row model for a lamp entry, tagged LAMPADE_ROW, whose LeftIconImage and four association flags
 * are the binding sources that LampadeHueRow reads by name.
 */
using ByMeLib.Models.PhilipsHue;

namespace Widgets.ByMeListWidget.ByMeRowWidget.LampadeHueRow
{
    public class LampadeHueRowModel : RowModel
    {
        /// <summary>
        /// Plain auto-properties that bypass SetProperty, unlike the flags below; the row reads
        /// them only when a button is tapped, to build the tap event.
        /// </summary>
        public LightHue LightHue { get; set; }

        public ApplicationHue ApplicationHue { get; set; }

        string _leftIconImage;
        public string LeftIconImage
        {
            get
            {
                return _leftIconImage;
            }
            set
            {
                SetProperty(ref _leftIconImage, value);
            }
        }

        /// <summary>
        /// Each flag writes through SetProperty like LeftIconImage. On the row side only a value
        /// that differs from the row's current one triggers its callback, and the flags overlap, so
        /// setting more than one to true leaves the buttons in the state of whichever callback ran
        /// last.
        /// </summary>
        bool _isAssociate;
        public bool IsAssociate
        {
            get
            {
                return _isAssociate;
            }
            set
            {
                SetProperty(ref _isAssociate, value);
            }
        }

        bool _isGroupAssociateFirstRow;
        public bool IsGroupAssociateFirstRow
        {
            get
            {
                return _isGroupAssociateFirstRow;
            }
            set
            {
                SetProperty(ref _isGroupAssociateFirstRow, value);
            }
        }

        bool _isGroupAssociate;
        public bool IsGroupAssociate
        {
            get
            {
                return _isGroupAssociate;
            }
            set
            {
                SetProperty(ref _isGroupAssociate, value);
            }
        }

        bool _isGroupAssociateLastRow;
        public bool IsGroupAssociateLastRow
        {
            get
            {
                return _isGroupAssociateLastRow;
            }
            set
            {
                SetProperty(ref _isGroupAssociateLastRow, value);
            }
        }

        public LampadeHueRowModel() : base(RowCategory.LAMPADE_ROW) { }
    }
}
