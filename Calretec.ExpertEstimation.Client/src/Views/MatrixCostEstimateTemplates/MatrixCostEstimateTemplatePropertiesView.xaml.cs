/*
 * Code-behind for the template properties view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.MatrixCostEstimateTemplates
{
    public partial class MatrixCostEstimateTemplatePropertiesView : UserControl
    {
        public MatrixCostEstimateTemplatePropertiesView() => InitializeComponent();
    }
}
