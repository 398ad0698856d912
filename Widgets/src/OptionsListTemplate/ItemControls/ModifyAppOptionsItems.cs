/*
 * Lists modify options: MODIFY_NAME as 0 and MODIFY_AMBIENT as 1.
 */
namespace Widgets.OptionsListTemplate.ItemControls
{
    public enum ModifyAppOptionsItems
    {
        MODIFY_NAME,
        MODIFY_AMBIENT
    }
}
