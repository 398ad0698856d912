using System.Linq;
using System.Text.RegularExpressions;
using ByMeLib.DataModel;
using static ByMeLib.Constants;

namespace Widgets.IconWidget.ViewModels
{
    /// <summary>
    /// View model of the icon widget of one system function read from the store: its status comes
    /// from the function's State, its title from the function's localized name.
    /// </summary>
    /// <inheritdoc />
    public class SystemFunctionDataViewModel : IconWidgetViewModel
    {
        public SystemFunctionDataViewModel(SystemFunctionData model, bool doNotUpdateTopTitle = false, bool drawAlternativeIcon = false)
            : base(model, doNotUpdateTopTitle, drawAlternativeIcon)
        {
        }

        /// <inheritdoc />
        public override void Update(ISystemFunction sf)
        {
            // The status is taken before the base update, so the state the model setter computes
            // already reads it.
            if (sf is SystemFunctionData data)
            {
                ActiveStatus = data.State;
                Title = data.TryGetLocalizedName();
            }

            base.Update(sf);
        }

        /// <summary>
        /// The category whose icon the function shows: a presence or radar detector shows the
        /// presence icon (crowded or not); a shutter shows its position (a slat shutter its slat
        /// position) in five steps, 0, 1-33, 34-66, 67-99 and 100; every other function shows its
        /// own category.
        /// </summary>
        public static ItemsCategory GetIconCategory(SystemFunctionData sf)
        {
            var category = sf.Category;
            if (category == ItemsCategory.AccessDoor &&
                ("SS_Access_PresenceDetector".Equals(sf.Sstype) || "SS_Access_RadarDetector".Equals(sf.Sstype)))
                return ItemsCategory.PresenceDetectorCrowding;
            if (category != ItemsCategory.Tapparelle)
                return category;

            var isSlat = "SS_Shutter_SlatPosition".Equals(sf.Sstype);
            var sfeType = isSlat ? "SFE_State_Slat" : "SFE_State_Shutter";
            var value = sf.States?.FirstOrDefault(s => sfeType.Equals(s.Sfetype))?.Value;
            var number = string.IsNullOrEmpty(value) ? string.Empty : Regex.Match(value, @"\d+").Value;
            if (!int.TryParse(number, out var position))
                return category;

            if (isSlat)
            {
                return position == 0 ? ItemsCategory.SlatPos0
                    : position <= 33 ? ItemsCategory.SlatPos1
                    : position <= 66 ? ItemsCategory.SlatPos2
                    : position <= 99 ? ItemsCategory.SlatPos3
                    : ItemsCategory.SlatPos100;
            }

            return position == 0 ? ItemsCategory.Tapparelle
                : position <= 33 ? ItemsCategory.ShutterPosition
                : position <= 66 ? ItemsCategory.ShutterClosed
                : position <= 99 ? ItemsCategory.ShutterOpen
                : ItemsCategory.ShutterSlatUp;
        }
    }
}
