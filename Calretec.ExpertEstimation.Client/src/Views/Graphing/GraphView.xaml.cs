/*
 * Graph view that holds the lock scope given through IHaveLockScope; the private setter means
 * SetLockScope is the only way to change it.
 */
using System;
using System.Windows.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure;

namespace Calretec.ExpertEstimation.Client.Views.Graphing
{
    public partial class GraphView : UserControl, IHaveLockScope
    {
        public GraphView()
        {
            InitializeComponent();
        }

        #region IHaveLockScope Members

        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        #endregion
    }
}
