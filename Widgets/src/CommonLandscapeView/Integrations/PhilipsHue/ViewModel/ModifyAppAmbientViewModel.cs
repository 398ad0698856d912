using System.Linq;

namespace Widgets.CommonLandscapeView.Integrations.PhilipsHue.ViewModel
{
    /// <summary>
    /// The rooms of PlacePhilipsHueViewModel with the application's current room (envId, the room
    /// id as text) already chosen; an unknown id leaves nothing chosen.
    /// </summary>
    public class ModifyAppAmbientViewModel : PlacePhilipsHueViewModel
    {
        public ModifyAppAmbientViewModel(string envId)
        {
            SelectedAmbient = Ambients
                .Select(a => a.Model)
                .OfType<ByMeLib.DataModel.AmbientDataModel>()
                .FirstOrDefault(a => a.Id == envId);
        }
    }
}
