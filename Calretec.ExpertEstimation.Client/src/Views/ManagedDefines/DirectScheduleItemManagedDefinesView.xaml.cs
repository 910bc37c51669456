/*
 * Code-behind for a managed defines grid that exposes Items as its grid. It takes its lock scope
 * either from SetLockScope or from a new DataContext that carries one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.ManagedDefines
{
    /// <summary>
    /// The grid of a managed defines screen; the other managed defines screens use this view too.
    /// </summary>
    public partial class DirectScheduleItemManagedDefinesView : UserControl, IHaveAGrid, IHaveLockScope
    {
        public DirectScheduleItemManagedDefinesView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        public ZoomableGridControl Grid => Items;

        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The last write wins: a new DataContext that implements IHaveLockScope overwrites a
            // scope set earlier. A DataContext without one leaves the current scope unchanged.
            if (DataContext is IHaveLockScope haveLockScope)
            {
                LockScope = haveLockScope.LockScope;
            }
        }
    }
}
