namespace Widgets.CommonLandscapeView.Energy.View
{
    /// <summary>
    /// Consumo is 0 and Accumulo is 1, so an unset category means Consumo.
    /// </summary>
    public enum LineWidgetCategory
    {
		// LITERAL DEI TIPI INERENTI
		// I DATI DELLE SERIE 1 e 2
		Consumo,
		Accumulo,
    }
}
