/*
 * Lists plant states, with implicit values from Configured as 0 to None as 6.
 */
namespace Widgets.CustomListView
{
    public enum PlantState
    {
        Configured,
        DeliveredAdmin,
        Delivered,
        PartiallyAdmin,
        PartiallyWithOtherAdmin,
        Unknown,
        None
    }
}
