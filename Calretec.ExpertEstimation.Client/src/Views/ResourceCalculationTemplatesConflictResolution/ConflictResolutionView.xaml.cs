/*
 * Code-behind for the template conflict resolution view; its constructor only loads the XAML, so
 * the view's behaviour comes from the markup and its bindings.
 */
using System.Windows.Controls;
using System.Windows;
using DevExpress.XtraEditors.DXErrorProvider;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;

namespace Calretec.ExpertEstimation.Client.Views.ResourceCalculationTemplatesConflictResolution
{
    /// <summary>
    /// Interaction logic for ConflictResolutionView.xaml
    /// </summary>
    public partial class ConflictResolutionView : UserControl
    {
        public ConflictResolutionView()
        {
            InitializeComponent();
        }
    }
}
