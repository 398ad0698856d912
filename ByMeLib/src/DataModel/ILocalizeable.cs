/*
 * Name, dictionary key and gateway UUID exposed by localizable items.
 */
namespace ByMeLib.DataModel
{
    public interface ILocalizeable
    {
        string Name { get; }
        string DictKey { get; }
        string UuidGateway { get; }
    }
}
