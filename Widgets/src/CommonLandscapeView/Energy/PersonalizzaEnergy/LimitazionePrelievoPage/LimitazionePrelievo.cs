namespace Widgets.CommonLandscapeView.Energy.PersonalizzaEnergy.LimitazionePrelievoPage
{
    /// <summary>
    /// Energy setting page of its row in EnergyOptionsList: its sibling ValoreMaxAccumulo's empty
    /// page, which raises OnPageClosed once when back is pressed.
    /// </summary>
    public sealed class LimitazionePrelievo : Widgets.CommonLandscapeView.Energy.PersonalizzaEnergy.ValoreMaxAccumulo
    {
    }
}
