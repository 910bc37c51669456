/*
 * Code-behind for the clone-self-performing popup; its constructor does nothing but load the
 * XAML-defined content.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.SubcontractorComparison.ComparisonDetails.CloneSelfPerforming
{
    public partial class CloneSelfPerformingPopupView : UserControl
    {
        public CloneSelfPerformingPopupView()
        {
            InitializeComponent();
        }
    }
}
