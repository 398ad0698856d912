/*
 * Holds a single unit-of-measure string whose setter goes through the base class's SetProperty
 * helper.
 */
using Widgets.ViewModels;

namespace Widgets.CommonLandscapeView.Sensors
{
    public class SetPointModel : BaseViewModel
    {
	    string _currentUnitMeasure;
        public string CurrentUnitMeasure
        {
            get => _currentUnitMeasure;
            set => SetProperty(ref _currentUnitMeasure, value);
        }
    }
}
