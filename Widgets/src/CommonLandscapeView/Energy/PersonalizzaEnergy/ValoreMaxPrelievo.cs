namespace Widgets.CommonLandscapeView.Energy.PersonalizzaEnergy
{
    /// <summary>
    /// Energy setting page of its row in EnergyOptionsList: its sibling ValoreMaxAccumulo's empty
    /// page, which raises OnPageClosed once when back is pressed.
    /// </summary>
    public sealed class ValoreMaxPrelievo : Widgets.CommonLandscapeView.Energy.PersonalizzaEnergy.ValoreMaxAccumulo
    {
    }
}
