/*
 * Lists light association options: ASSOCIATE_SINGLE_LIGHT as 0 and ADD_TO_GROUP as 1.
 */
namespace Widgets.OptionsListTemplate.ItemControls
{
    public enum AssociateLightOptionsItem
    {
        ASSOCIATE_SINGLE_LIGHT,
        ADD_TO_GROUP
    }
}
