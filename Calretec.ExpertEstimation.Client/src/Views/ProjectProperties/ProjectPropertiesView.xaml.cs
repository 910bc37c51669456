/*
 * Code-behind for the project properties view. Besides loading its markup, it only stores the lock
 * scope passed to SetLockScope, which stays Guid.Empty until then.
 */
using System;
using System.Windows.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure;

namespace Calretec.ExpertEstimation.Client.Views.ProjectProperties
{
    public partial class ProjectPropertiesView : UserControl, IHaveLockScope
    {
        public ProjectPropertiesView()
        {
            InitializeComponent();
        }

        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }
    }
}
