using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Cameras.ByAlarm.PersonalizzaByAlarm
{
    /// <summary>
    /// The view the alarm options token carries (NavigationToken.ViewFunc) when the PIN opens the
    /// by-alarm customisation settings. Its caller only creates it; the settings themselves come
    /// from the token's left items.
    /// </summary>
    public class PersonalizzaByAlarm : ContentView
    {
    }
}
