using System.Windows.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.CodeDetail
{
    /// <summary>
    /// The codes of a code set as a tree, one row each; its grid is the one the column chooser,
    /// filter and search actions open.
    /// </summary>
    public partial class CodeDetailView : UserControl, IHaveAGrid
    {
        public CodeDetailView() => InitializeComponent();

        public ZoomableGridControl Grid => CodesTree;
    }
}
