/*
 * Code-behind for the resource conflict resolution view; it only loads the markup defined in XAML.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.ResourceConflictResolution
{
    /// <summary>
    /// Interaction logic for ResourceConflictResolutionView.xaml
    /// </summary>
    public partial class ResourceConflictResolutionView : UserControl
    {
        public ResourceConflictResolutionView()
        {
            InitializeComponent();
        }
    }
}
