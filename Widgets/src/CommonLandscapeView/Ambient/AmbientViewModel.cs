using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;

namespace Widgets.IconWidget.ViewModels
{
    /// <summary>
    /// Icon of a room: the room is the model and its localized name the title, kept in step on
    /// every update.
    /// </summary>
    public class AmbientViewModel : IconWidgetViewModel
    {
        public AmbientViewModel(AmbientDataModel model, bool doNotUpdateTopTitle = false) : base(model, doNotUpdateTopTitle)
        {
        }

        public override void Update(ISystemFunction sf)
        {
            base.Update(sf);
            if (sf is AmbientDataModel ambient)
            {
                Title = ambient.TryGetLocalizedName();
            }
        }
    }
}
