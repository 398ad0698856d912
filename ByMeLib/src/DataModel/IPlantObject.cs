/*
 * Common identity of plant objects: identifiers, gateway uid, category and subcategory.
 */
using ByMeLib.Enum;

namespace ByMeLib.DataModel
{
    public interface IPlantObject
    {
        string Uid { get; }
        string Id { get; }
        string GatewayUid { get; }
        Constants.ItemsCategory Category { get; }
        string SubCategory { get; }
    }
}
