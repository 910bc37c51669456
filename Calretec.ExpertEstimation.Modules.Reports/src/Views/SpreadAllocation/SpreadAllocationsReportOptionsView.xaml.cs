/*
 * Constructs the spread allocations report options view, whose content comes from its XAML markup.
 */
using Calretec.ExpertEstimation.ClientInfrastructure;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.SpreadAllocation
{
    /// <summary>
    /// Interaction logic for SpreadAllocationsReportOptionsView.xaml
    /// </summary>
    public partial class SpreadAllocationsReportOptionsView
    {
        public SpreadAllocationsReportOptionsView()
            : base()
        {

            // Loads the compiled markup into this instance.
            InitializeComponent();
        }
    }
    
}
