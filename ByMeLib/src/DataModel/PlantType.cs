/*
 * Plant kinds; NotDefined comes first, so it is the default enum value.
 */
namespace ByMeLib.DataModel
{
    public enum PlantType
    {
        NotDefined,
        SMART, 
        PRO, 
        IOT
    }
}
