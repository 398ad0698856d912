namespace Widgets.Common
{
    using System;
    using Widgets.CommonLandscapeView.Ambient.PersonalizzaAmbienti;
    using Widgets.IconWidget.ViewModels;
    using Xamarin.Forms;

    /// <summary>
    /// Type Template Selector.
    /// </summary>
    public class TypeTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Gets or sets the Icon template.
        /// </summary>
        public DataTemplate Icon { get; set; }

        /// <summary>
        /// Gets or sets the image Template.
        /// </summary>
        public DataTemplate Image { get; set; }

        /// <summary>
        /// Overrides the default OnSelectTemplate.
        /// </summary>
        /// <param name="item">item.</param>
        /// <param name="container">container.</param>
        /// <returns>DataTemplate.</returns>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Items of any other type, and null, get a null template.
            DataTemplate result = null;
            // The types are tested in this order, so an item passing both checks is shown with the
            // Icon template.
            if (item is IconWidgetViewModel)
            {
                result = this.Icon;
            }
            else if (item is ImageWidgetViewModel)
            {
                result = this.Image;
            }

            return result;
        }
    }
}
