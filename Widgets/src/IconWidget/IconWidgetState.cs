/*
 * Lists icon widget states: visual looks, availability, system widget entries and call commands.
 * Values run from Active as 0 to RedBorderActiveIcon as 15.
 */
namespace Widgets.IconWidget
{
    public enum IconWidgetState
    {
        Active,
        NotActive,
        RedBorderedTransparentIcon,
        ActiveWhite,
        RedIcon,
        RedSvgTransparentIcon,

        Available,
        NotAvailable,
        AvailableActive,

        //SYSTEM WIDGET
        Gestisci,
        Esplora,
        Personalizza,
        Sistema,
        CloseCallCommand,
        AcceptCallCommand,

        RedBorderActiveIcon
    }
}
