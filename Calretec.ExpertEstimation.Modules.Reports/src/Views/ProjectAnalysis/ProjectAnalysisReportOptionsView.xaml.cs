/*
 * Code-behind for a WPF user control that stores a lock scope identifier and passes it on to the
 * control hosted in its grouping customisation element.
 */
using Calretec.ExpertEstimation.ClientInfrastructure;
using System;
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.ProjectAnalysis
{
    /// <summary>
    /// Interaction logic for ProjectAnalysisReportOptionsView.xaml
    /// </summary>
    public partial class ProjectAnalysisReportOptionsView : UserControl, IHaveLockScope
    {
        public ProjectAnalysisReportOptionsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stays Guid.Empty until SetLockScope is called.
        /// </summary>
        public Guid LockScope { get; private set; }


        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;

            // Content that is null or does not implement IHaveLockScope receives nothing, and
            // content assigned after this call is not updated.
            if (ProjectAnalysisGroupingCustomisation.Content is IHaveLockScope haveLockScope)
                haveLockScope.SetLockScope(this.LockScope);
        }
    }
}
