
/*
 * Constructs the risk and opportunities report options view; its only work is loading its XAML.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Views.RiskAndOpportunities
{
    /// <summary>
    /// Interaction logic for RiskAndOpportunitiesReportOptionsView.xaml
    /// </summary>
    public partial class RiskAndOpportunitiesReportOptionsView
    {
        public RiskAndOpportunitiesReportOptionsView()
            : base()
        {

            // Instantiates the markup's elements.
            InitializeComponent();
        }
    }
}
