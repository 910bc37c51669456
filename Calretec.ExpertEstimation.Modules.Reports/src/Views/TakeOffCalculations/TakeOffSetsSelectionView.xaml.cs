/*
 * Code-behind for the take-off sets selection view; its constructor only loads the markup.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.TakeOffCalculations
{
    /// <summary>
    /// Interaction logic for TakeOffSetsSelectionView.xaml
    /// </summary>
    public partial class TakeOffSetsSelectionView : UserControl
    {
        public TakeOffSetsSelectionView()
        {
            InitializeComponent();
        }
    }
}
