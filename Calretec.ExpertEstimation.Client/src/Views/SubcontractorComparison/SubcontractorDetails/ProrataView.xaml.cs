/*
 * Code-behind for a XAML user control that only loads its markup and adds no behaviour.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.SubcontractorComparison.SubcontractorDetails
{
    /// <summary>
    ///     Interaction logic for ProrataView.xaml
    /// </summary>
    public partial class ProrataView : UserControl
    {
        public ProrataView()
        {
            InitializeComponent();
        }
    }
}
