
/*
 * Constructs the resources report options view from its XAML markup.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Views.Resource
{
    /// <summary>
    /// Interaction logic for ResourcesReportOptionsView.xaml
    /// </summary>
    public partial class ResourcesReportOptionsView 
    {
        public ResourcesReportOptionsView()
            : base()
        {
            // Creates the visual tree declared in the XAML.
            InitializeComponent();
        }
    }
}
