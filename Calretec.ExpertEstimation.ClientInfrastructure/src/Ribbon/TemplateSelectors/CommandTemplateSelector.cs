using System.Windows;
using System.Windows.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.RibbonModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.TemplateSelectors
{
    /// <summary>
    /// Responsible for selecting a data template for a given ribbon item.
    /// </summary>
    public class CommandTemplateSelector : DataTemplateSelector
    {
        public DataTemplate CheckItemTemplate { get; set; }
        public DataTemplate ButtonItemTemplate { get; set; }
        public DataTemplate DropDownItemTemplate { get; set; }
        public DataTemplate ComboBoxItemTemplate { get; set; }
        public DataTemplate SplitButtonItemTemplate { get; set; }
        public DataTemplate ButtonWithDescriptionItemTemplate { get; set; }
        public DataTemplate ColorEditItemTemplate { get; set; }
        public DataTemplate SplitterItemTemplate { get; set; }

        /// <summary>
        /// When overridden in a derived class, returns a <see cref="T:System.Windows.DataTemplate"/> based on custom logic.
        /// </summary>
        /// <returns>
        /// Returns a <see cref="T:System.Windows.DataTemplate"/> or null. The default value is null.
        /// </returns>
        /// <param name="item">The data object for which to select the template.</param><param name="container">The data-bound object.</param>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Anything that is not a RibbonElement gets no template, which leaves WPF to its
            // default presentation.
            if (item is RibbonElement)
            {
                // Checks are tried in this order and the first match wins, so a type deriving from
                // two of these classes gets the earlier template; reordering can change which
                // template is picked.
                if (item is CheckItem)
                {
                    return CheckItemTemplate;
                }

                if (item is DropDownItem)
                {
                    return DropDownItemTemplate;
                }

                // BarEditItem items are shown with the combo box template.
                if (item is BarEditItem)
                {
                    return ComboBoxItemTemplate;
                }

                if (item is SplitButtonItem)
                {
                    return SplitButtonItemTemplate;
                }

                if (item is ButtonWithDescriptionItem)
                {
                    return ButtonWithDescriptionItemTemplate;
                }

                if (item is ColorEditButtonItem)
                {
                    return ColorEditItemTemplate;
                }

                if (item is SplitterItem)
                {
                    return SplitterItemTemplate;
                }

                // Any other RibbonElement, including plain buttons, falls back to the button
                // template.
                return ButtonItemTemplate;
            }

            return null;
        }
    }
}
