/*
 * Holds a title and a description string for a light-naming view, each kept in a private field and
 * written only through the base class's SetProperty helper.
 */
using Widgets.ViewModels;

namespace Widgets.CommonLandscapeView.Integrations.PhilipsHue.ViewModel
{
    public class AssignLightNameViewModel : BaseViewModel
    {
        private string _titleText;
        private string _descriptionText;

        public string TitleText
        {
            get => _titleText;
            set
            {
                SetProperty(ref _titleText, value);
            }
        }

        public string DescriptionText
        {
            get => _descriptionText;
            set
            {
                SetProperty(ref _descriptionText, value);
            }
        }

        /// <summary>
        /// Takes no arguments, so both texts stay null until they are assigned.
        /// </summary>
        public AssignLightNameViewModel() { }
    }
}
