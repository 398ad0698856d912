using ByMeLib.DataModel;
using Widgets.ByMeGridWidget;

namespace Widgets.IconWidget.ViewModels
{
    /// <summary>
    /// Builds the icon widget view model that fits a model's type.
    /// </summary>
    public static class IconWidgetConverter
    {
        /// <summary>
        /// A video-entry device gets its camera-aware view model (it reads the part it is shown
        /// in); functions, scenes, settings, home entries, commands, aggregators and rooms get their own view models;
        /// any other model the plain one. Null gives null.
        /// </summary>
        public static IconWidgetViewModel FromISystemFunction(ISystemFunction model, NavigationStreamPart container = null)
        {
            switch (model)
            {
                case null:
                    return null;
                case SfDataVideoEntryphone _:
                    return new SfDataVideoEntryPhoneViewModel(model, container);
                case SystemFunctionData data:
                    return new SystemFunctionDataViewModel(data);
                case SceneryData _:
                    return new SceneryViewModel(model);
                case SettingItemModel _:
                    return new SettingItemViewModel(model);
                case HomeItem home:
                    return new HomeItemViewModel(home);
                case CommandItemModel command:
                    return new CommandItemViewModel(command);
                case AggregatorModel aggregator:
                    return new AggregatorViewModel(aggregator);
                case AmbientDataModel ambient:
                    return new AmbientViewModel(ambient);
                default:
                    return new IconWidgetViewModel(model);
            }
        }
    }
}
