/*
 * Constructs the spread nominations report options view; its constructor only loads the
 * XAML-defined content.
 */
using Calretec.ExpertEstimation.ClientInfrastructure;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.SpreadNominations
{
    /// <summary>
    /// Interaction logic for SpreadNominationsReportOptionsView.xaml
    /// </summary>
    public partial class SpreadNominationsReportOptionsView
    {
        public SpreadNominationsReportOptionsView()
            : base()
        {
            
            // Named elements from the XAML are null until this call completes.
            InitializeComponent();
        }
    }
}
