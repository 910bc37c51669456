/*
 * Constructs the resource usage tree report options view by loading its XAML layout.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Views.ResourceUsage
{
    /// <summary>
    /// Interaction logic for ResourceUsageTreeReportOptionsView.xaml
    /// </summary>
    public partial class ResourceUsageTreeReportOptionsView
    {
        public ResourceUsageTreeReportOptionsView()
            : base()
        {

            // Builds the controls declared in markup.
            InitializeComponent();
        }
        
    }
}
