/*
 * Code-behind for a user control that only loads its XAML content when constructed.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.SubcontractorComparison.SubcontractorComparisonItems
{
    public partial class ProrataView : UserControl
    {
        public ProrataView()
        {
            InitializeComponent();
        }
    }
}
