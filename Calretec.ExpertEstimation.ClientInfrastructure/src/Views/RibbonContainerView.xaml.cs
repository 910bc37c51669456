/*
 * Hosts a DevExpress ribbon and exposes it, the child view model of its data context, and a lock
 * scope identifier that callers assign.
 */
using System;
using System.Windows.Controls;
using DevExpress.Xpf.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Views
{
    /// <summary>
    ///     Interaction logic for RibbonContainerView.xaml
    /// </summary>
    public partial class RibbonContainerView : UserControl, IHaveLockScope
    {
        public RibbonContainerView()
        {
            InitializeComponent();
        }

        public RibbonControl Ribbon => RibbonControl;

        /// <summary>
        /// Yields null instead of throwing when the data context is not a RibbonContainerViewModel.
        /// </summary>
        public ViewModel ChildDataContext => (DataContext as RibbonContainerViewModel)?.ChildViewModel;

        public Guid LockScope { get; private set; }

        /// <summary>
        /// Replaces any earlier scope.
        /// </summary>
        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }
    }
}
