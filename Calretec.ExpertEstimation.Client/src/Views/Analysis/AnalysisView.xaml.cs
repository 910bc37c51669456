/*
 * Hosts the analysis view and records a lock scope, forwarding it to the Options content when that
 * content also accepts one.
 */
using System;
using System.Windows.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure;

namespace Calretec.ExpertEstimation.Client.Views.Analysis
{
    public partial class AnalysisView : UserControl, IHaveLockScope
    {
        public AnalysisView()
        {
            InitializeComponent();
        }

        public Guid LockScope { get; private set; }
        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;

            // Only the content present at this call receives the scope.
            if (Options.Content is IHaveLockScope lockContent)
            {
                lockContent.SetLockScope(LockScope);
            }
        }
    }
}
