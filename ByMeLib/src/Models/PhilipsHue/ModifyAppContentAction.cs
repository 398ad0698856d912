/*
 * String constants for adding or deleting app content.
 */
namespace ByMeLib.Models.PhilipsHue
{
    public struct ModifyAppContentAction
    {
        public const string Add = "Add";
        public const string Delete = "Delete";
    }
}
