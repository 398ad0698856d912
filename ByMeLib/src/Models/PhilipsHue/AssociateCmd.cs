/*
 * String constants for the add and delete association commands.
 */
namespace ByMeLib.Models.PhilipsHue
{
    public struct AssociateCmd
    {
        public const string Add = "Add";
        public const string Delete = "Delete";
    }
}
