namespace Widgets.CommonLandscapeView.Ambient.PersonalizzaAmbienti
{
    /// <summary>
    /// Item of a room grid shown as a picture; TypeTemplateSelector gives it the Image template.
    /// </summary>
    public class ImageWidgetViewModel
    {
    }
}
