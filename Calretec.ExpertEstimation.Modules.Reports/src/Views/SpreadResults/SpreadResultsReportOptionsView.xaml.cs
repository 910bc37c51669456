/*
 * Constructs the spread results report options view, whose constructor only loads the XAML layout.
 */
using Calretec.ExpertEstimation.ClientInfrastructure;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.SpreadResults
{
    /// <summary>
    /// Interaction logic for SpreadResultsReportOptionsView.xaml
    /// </summary>
    public partial class SpreadResultsReportOptionsView
    {
        public SpreadResultsReportOptionsView()
            : base()
        {

            // Creates and connects the elements declared in markup.
            InitializeComponent();
            
        }

       
    }
}
