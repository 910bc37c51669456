/*
 * Constructs the resource code allocations report options view, loading its XAML layout and
 * running no other logic.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Views.ResourceCodeAllocations
{
    /// <summary>
    /// Interaction logic for ResourceCodeAllocationsReportOptionsView.xaml
    /// </summary>
    public partial class ResourceCodeAllocationsReportOptionsView
    {
        public ResourceCodeAllocationsReportOptionsView()
            : base()
        {

            InitializeComponent();
        }
        
    }
}
