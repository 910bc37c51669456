/*
 * Constructs the spread results item selection view, loading its XAML-declared layout and adding
 * no other behaviour.
 */
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.SpreadResults
{
    /// <summary>
    /// Interaction logic for SpreadResultsItemSelectionView.xaml
    /// </summary>
    public partial class SpreadResultsItemSelectionView
    {
        public SpreadResultsItemSelectionView()
            : base()
        {

            
            // Populates the view from its markup.
            InitializeComponent();
            
        }

        
    }
}
