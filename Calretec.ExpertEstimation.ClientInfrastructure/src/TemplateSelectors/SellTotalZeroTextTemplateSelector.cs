/*
 * Picks the template for a DevExpress grid cell by reading a ShowZeroSellText property from the
 * row data through TypeDescriptor. It then looks up one of two templates by resource key, starting
 * from the cell's container.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace Calretec.ExpertEstimation.ClientInfrastructure.TemplateSelectors
{
    public class SellTotalZeroTextTemplateSelector : DataTemplateSelector
    {
        private const string ZeroSellTextTemplate = "ZeroSellTextDataTemplate";
        private const string SellTotalTextTemplate = "SellTotalDataTemplate";

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // This is a direct cast, so any item that is not GridCellData throws here; a null item
            // passes the cast and is handled by the check below.
            GridCellData cellData = (GridCellData) item;

            if (cellData == null)
            {
                return null;
            }

            // The property is found by name at run time, so any row type that exposes it works.
            // Rows that lack it get a null template, which leaves the grid's default.
            PropertyDescriptor propertyDescriptor =
                TypeDescriptor.GetProperties(cellData.Data)["ShowZeroSellText"];
            if (propertyDescriptor == null)
            {
                return null;
            }

            // A null or non-boolean value counts as false, so the sell total template is the
            // fallback.
            bool? showZeroSellText = propertyDescriptor.GetValue(cellData.Data) as bool?;

            //Show the sell total text
            if (!showZeroSellText.GetValueOrDefault(false))
            {
                // FindResource searches upward from the container and throws if the key is not
                // found. The container must therefore be a FrameworkElement within reach of both
                // templates.
                return (DataTemplate) ((FrameworkElement) container).FindResource(SellTotalTextTemplate);
            }

            //Otherwise show the zero sell text
            return (DataTemplate) ((FrameworkElement) container).FindResource(ZeroSellTextTemplate);
        }
    }
}
