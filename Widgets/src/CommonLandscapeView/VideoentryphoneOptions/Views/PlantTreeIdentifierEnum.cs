namespace Widgets.CommonLandscapeView.VideoentryphoneOptions.Views
{
    /// <summary>
    /// What a row of the associated elements list stands for, numbered as the row button its tap
    /// reports: the entry phone row reports its right button.
    /// </summary>
    public enum PlantTreeIdentifierEnum
    {
        Entryphone
    }
}
