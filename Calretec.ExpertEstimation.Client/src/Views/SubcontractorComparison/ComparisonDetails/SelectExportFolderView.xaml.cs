/*
 * Code-behind for the export-folder selection view; its constructor only loads the XAML-defined
 * content.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.SubcontractorComparison.ComparisonDetails
{
    public partial class SelectExportFolderView : UserControl
    {
        public SelectExportFolderView()
        {
            InitializeComponent();
        }
    }
}
