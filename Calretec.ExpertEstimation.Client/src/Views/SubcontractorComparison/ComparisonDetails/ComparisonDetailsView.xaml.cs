/*
 * Totals the comparison details grid's custom summaries, answers clipboard copy requests with the
 * grid's selected cells, and cancels pending row edits on the UI thread. For each row, the
 * summary's field name picks which decimal value of the row's view model joins a running total
 * that starts at zero. The lock scope holds only what is passed to SetLockScope.
 */
using Caliburn.Micro;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.ComparisonDetails;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using System;
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.SubcontractorComparison.ComparisonDetails
{
    public partial class ComparisonDetailsView : UserControl, IHaveLockScope, ICanCancelEditing, IHaveAGrid, IHandle<CopySelectedCellsToClipboardClientRequest>
    {
        public ComparisonDetailsView()
        {
            InitializeComponent();
        }

        public ZoomableGridControl Grid => ComparisonDetailsGrid;

        /// <summary>
        /// Stays Guid.Empty until SetLockScope is called; this view never reads it from the
        /// DataContext.
        /// </summary>
        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        public void Handle(CopySelectedCellsToClipboardClientRequest message)
        {
            message.IsHandled = true;
            message.ClipboardFormats = Grid.GetSelectedContentsForClipboard();
        }

        private void ComparisonDetailsGrid_OnCustomSummary(object sender, CustomSummaryEventArgs e)
        {
            var gridSummaryArgs = (GridCustomSummaryEventArgs)e;
            var summaryItem = (GridSummaryItem)e.Item;
            var item = (ComparisonDetailsItemViewModel)gridSummaryArgs.Source.GetRow(e.RowHandle);
            switch (e.SummaryProcess)
            {
                case CustomSummaryProcess.Start:
                    // Seeding a decimal zero lets Calculate cast TotalValue to decimal from the
                    // first row on.
                    e.TotalValue = 0m;
                    break;
                case CustomSummaryProcess.Calculate:
                    var value = (decimal)e.TotalValue;
                    // The summary field names a _Summary property, but the plain value is added;
                    // rows quoting 100 and 250 give 0, 100, then 350. A field matching none of the
                    // four checks leaves the total at 0.
                    if (summaryItem.FieldName == nameof(ComparisonDetailsItemViewModel.TotalQuotedValue_Summary))
                    {
                        e.TotalValue = value + item.TotalQuotedValue;
                    }
                    if (summaryItem.FieldName == nameof(ComparisonDetailsItemViewModel.TotalSelfPerformedValue_Summary))
                    {
                        e.TotalValue = value + item.TotalSelfPerformedValue;
                    }
                    if (summaryItem.FieldName == nameof(ComparisonDetailsItemViewModel.IndependentCostEstimateValue_Summary))
                    {
                        // A missing independent estimate counts as zero, so 100, null and 50 total
                        // 150.
                        e.TotalValue = value + (item.IndependentCostEstimateValue ?? 0m);
                    }
                    if (summaryItem.FieldName == nameof(ComparisonDetailsItemViewModel.TotalSubcontractorValue_Summary))
                    {
                        e.TotalValue = value + item.TotalSubcontractorValue;
                    }
                    break;
                case CustomSummaryProcess.Finalize:
                    e.TotalValueReady = true;
                    break;
            }
        }

        public void CancelEditing()
        {
            // Marshals to the UI thread, so callers on any thread can cancel the grid's current
            // row edit.
            Execute.OnUIThread(() => Grid.View.CancelRowEdit());
        }
    }
}
