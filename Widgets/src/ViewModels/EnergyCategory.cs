/*
 * Lists energy categories, from Electricity as 0 to Thermostat as 3.
 */
namespace Widgets.ViewModels
{
    public enum EnergyCategory
    {
        Electricity,
        Water,
        Gas,
        Thermostat
    }
}
