using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.CodeDetail
{
    /// <summary>
    /// The codes of a code set as a tree, one row each.
    /// </summary>
    public partial class CodeDetailView : UserControl
    {
        public CodeDetailView() => InitializeComponent();
    }
}
