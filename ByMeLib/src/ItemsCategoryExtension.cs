/*
 * Sorts ItemsCategory values into named sets through plain equality checks: home, main categories,
 * aggregators, settings pages, sub-settings and video-entryphone items. Each method returns true
 * only for the values it lists and false for every other value. A new enum member therefore
 * belongs to no group until it is added to one.
 */
namespace ByMeLib
{
    public static class ItemsCategoryExtension
    {
        public static bool IsHome(this Constants.ItemsCategory itemsCategory)
        {
            // HomeLogin counts as home, so callers need not test it separately.
            return itemsCategory == Constants.ItemsCategory.Home || itemsCategory == Constants.ItemsCategory.HomeLogin;
        }

        public static bool IsOneOfMainCategories(this Constants.ItemsCategory itemsCategory)
        {
            // Delegates to IsHome, so HomeLogin also counts as a main category, alongside
            // Personalizza, Gestisci and Esplora.
            return IsHome(itemsCategory) ||
                   itemsCategory == Constants.ItemsCategory.Personalizza ||
                   itemsCategory == Constants.ItemsCategory.Gestisci ||
                   itemsCategory == Constants.ItemsCategory.Esplora;
        }

        public static bool IsSfAggregator(this Constants.ItemsCategory itemsCategory)
        {
            // Sixteen values qualify. The names mix Italian and English forms, so a search by
            // prefix alone misses some of them, such as CamerasAggregator or
            // AggregatorActuatorsVarious.
            return itemsCategory == Constants.ItemsCategory.AggregatoreLuci ||
                   itemsCategory == Constants.ItemsCategory.AggregatoreTapparelle ||
                   itemsCategory == Constants.ItemsCategory.AggregatoreClima ||
                   itemsCategory == Constants.ItemsCategory.AggregatorActuatorsVarious ||
                   itemsCategory == Constants.ItemsCategory.AggregatorVideoEntryphone ||
                   itemsCategory == Constants.ItemsCategory.AggregatoriMultimedia ||
                   itemsCategory == Constants.ItemsCategory.AggregatoriAccess ||
                   itemsCategory == Constants.ItemsCategory.AggregatoreSensori ||
                   itemsCategory == Constants.ItemsCategory.AggregatoreIrrigazione ||
                   itemsCategory == Constants.ItemsCategory.AggregatoreProgrammiLogici ||
                   itemsCategory == Constants.ItemsCategory.AggregatoreAllarme ||
                   itemsCategory == Constants.ItemsCategory.CamerasAggregator ||
                   itemsCategory == Constants.ItemsCategory.AggregatoreAcqua ||
                   itemsCategory == Constants.ItemsCategory.AggregatoreElettricità ||
                   itemsCategory == Constants.ItemsCategory.AggregatoreGas ||
                   itemsCategory == Constants.ItemsCategory.AggregatoreEnergia;
        }

        public static bool IsSetting(this Constants.ItemsCategory itemsCategory)
        {
            // Fourteen values qualify. None of them is also accepted by IsSubSetting, so a
            // category such as InfoDevice is a sub-setting but not a setting.
            return itemsCategory == Constants.ItemsCategory.VideoentryphoneOptions ||
                itemsCategory == Constants.ItemsCategory.CameraOptions ||
                itemsCategory == Constants.ItemsCategory.AlarmOptions ||
                itemsCategory == Constants.ItemsCategory.ClimaOptions ||
                itemsCategory == Constants.ItemsCategory.SensoriOptions ||
                itemsCategory == Constants.ItemsCategory.EnergyOptions ||
                itemsCategory == Constants.ItemsCategory.IrrigationOptions ||
                itemsCategory == Constants.ItemsCategory.OptionSchedule ||
                itemsCategory == Constants.ItemsCategory.SettingsProgrammiLogici ||
                itemsCategory == Constants.ItemsCategory.ThirdPartyIntegration ||
                itemsCategory == Constants.ItemsCategory.GeneralOptions ||
                itemsCategory == Constants.ItemsCategory.GestioneUtentiEPermessi ||
                itemsCategory == Constants.ItemsCategory.Abilitazioni ||
                itemsCategory == Constants.ItemsCategory.ManageApps;
        }

        public static bool IsSubSetting(this Constants.ItemsCategory itemsCategory)
        {
            // The four cases fall through to one return true. Any unlisted value leaves the switch
            // and gets false.
            switch (itemsCategory)
            {
                case Constants.ItemsCategory.InfoDevice:
                case Constants.ItemsCategory.LocalSettings:
                case Constants.ItemsCategory.NetOptions:
                case Constants.ItemsCategory.ManageWebView:
                    return true;
            }
            return false;
        }

        public static bool IsVideoEntryPhone(this Constants.ItemsCategory itemsCategory)
        {
            // Camera is accepted here while CameraOptions is not; CameraOptions belongs to
            // IsSetting instead.
            switch (itemsCategory)
            {
                case Constants.ItemsCategory.VideoentryphoneIntercom:
                case Constants.ItemsCategory.Plate:
                case Constants.ItemsCategory.Camera:
                    return true;
            }
            return false;
        }
    }
}
