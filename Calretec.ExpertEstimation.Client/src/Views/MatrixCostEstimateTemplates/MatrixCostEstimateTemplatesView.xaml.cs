using System.Windows.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.MatrixCostEstimateTemplates
{
    /// <summary>
    /// The cost estimate templates of a matrix, one row each; its grid is the one Restore Layout
    /// puts back.
    /// </summary>
    public partial class MatrixCostEstimateTemplatesView : UserControl, IHaveAGrid
    {
        public MatrixCostEstimateTemplatesView() => InitializeComponent();

        public ZoomableGridControl Grid => TemplatesGrid;
    }
}
