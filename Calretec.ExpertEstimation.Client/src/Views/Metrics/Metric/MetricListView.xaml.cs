/*
 * Code-behind for the metric list grid: it exposes MetricsGrid through IHaveAGrid, stores a lock
 * scope guid, answers clipboard copy requests with the selected cells, and sends row double-clicks
 * to the MetricListViewModel to open a calculation sheet.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.Client.Views.Metrics.Metric
{
    /// <summary>
    /// Interaction logic for MetricListView.xaml
    /// </summary>
    // ReSharper disable once RedundantExtendsListEntry
    public partial class MetricListView : UserControl,
                                          IHaveAGrid,
                                          IHaveLockScope,
                                          IHandle<CopySelectedCellsToClipboardClientRequest>
    {
        #region Implementation of IHaveLockScope

        /// <summary>
        /// Stays Guid.Empty until SetLockScope assigns it.
        /// </summary>
        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        #endregion

        public MetricListView()
        {
            InitializeComponent();
        }
        
        public ZoomableGridControl Grid => MetricsGrid;
        
        /// <summary>
        /// Any double-clicked row triggers OpenCalculationSheet without passing the row; when the
        /// DataContext is not a MetricListViewModel, the click does nothing.
        /// </summary>
        private void MetricTable_OnRowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            (DataContext as Calretec.ExpertEstimation.Client.ViewModels.Metrics.Metric.MetricListViewModel)?.OpenCalculationSheet();
        }

        public void Handle(CopySelectedCellsToClipboardClientRequest message)
        {
            // IsHandled is set before the formats are filled, and the formats come from the same
            // Grid that IHaveAGrid exposes.
            message.IsHandled = true;
            message.ClipboardFormats = Grid.GetSelectedContentsForClipboard();
        }
    }
}
