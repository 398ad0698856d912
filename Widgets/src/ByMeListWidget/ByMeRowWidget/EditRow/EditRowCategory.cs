/*
 * Lists the kinds of edit row; values are implicit, running in declaration order from 0 for
 * Default to 16 for DateTime.
 */
namespace Widgets.ByMeListWidget.ByMeRowWidget.EditRow
{
    public enum EditRowCategory
    {
        Default,
        UsersHandlingByAlarm,
        PhoneHandlingByAlarm,
        LimitazionePrelievo,
        ValoreMaxProduzione,
        ValoreMaxPrelievo,
        ValoreMaxAccumulo,
        ModificaContaimpulsi,
        ClimaZoneOptions,
        ClimaControlOptions,
        LanguageSetting,
        DateTimeFormatSetting,
        NetworkSetting,
        TimeZoneSetting,
        NoIcon,
        Delete,
        DateTime
    }
}
