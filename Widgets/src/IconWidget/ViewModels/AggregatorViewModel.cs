using ByMeLib.DataModel;
using ByMeLib.Resx;
using static ByMeLib.Constants;

namespace Widgets.IconWidget.ViewModels
{
    /// <summary>
    /// Icon of a group of functions (lights, shutters, climate...): the aggregator is the model and
    /// the group's fixed title the title.
    /// </summary>
    public class AggregatorViewModel : IconWidgetViewModel
    {
        public AggregatorViewModel(AggregatorModel model, bool isTransparent = false) : base(model)
        {
            IsTrasparent = isTransparent;
        }

        public override void Update(ISystemFunction sf)
        {
            base.Update(sf);
            if (sf is AggregatorModel aggregator)
            {
                Title = GetTitle(aggregator.Category);
            }
        }

        /// <summary>
        /// The fixed title of an aggregator category; empty for a group that has none.
        /// </summary>
        public static string GetTitle(ItemsCategory category)
        {
            switch (category)
            {
                case ItemsCategory.AggregatoreLuci:
                    return AppResources.LightAggregatorTitle;
                case ItemsCategory.AggregatoreTapparelle:
                    return AppResources.ShutterAggregatorTitle;
                case ItemsCategory.AggregatoreClima:
                    return AppResources.ClimaAggregatorTitle;
                case ItemsCategory.AggregatorActuatorsVarious:
                    return AppResources.VariousKey;
                case ItemsCategory.AggregatoriMultimedia:
                    return AppResources.AggregatorTitleMultimedia;
                case ItemsCategory.AggregatoriAccess:
                    return AppResources.AccessAggregatorsTitle;
                case ItemsCategory.AggregatoreSensori:
                    return AppResources.SensoriAggregatorTitle;
                case ItemsCategory.AggregatoreIrrigazione:
                    return AppResources.IrrigationTitle;
                case ItemsCategory.AggregatoreProgrammiLogici:
                    return AppResources.LogicProgramTitle;
                case ItemsCategory.AggregatoreEnergia:
                    return AppResources.EnergyAggregatorTitle;
                case ItemsCategory.AggregatorVideoEntryphone:
                    return AppResources.VideoEntryPhoneAgregatorTitle;
                default:
                    return string.Empty;
            }
        }
    }
}
