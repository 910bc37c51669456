/*
 * Code-behind for the template calendar grid. It exposes the grid and a lock scope to shared
 * client code, recalculates totals on the view model after each cell edit, and builds one editable
 * hours column per penalty rate classification at runtime. Those dynamic columns carry the
 * classification Guid in Tag, and removal, renaming and visibility changes all look them up by it.
 * Each handled message acts on the grid: restore requests add the columns, layout-restored
 * messages make them visible, and change or calculation messages refresh the total summary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using DevExpress.XtraEditors.DXErrorProvider;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheetPenaltyRates;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplateCalendars;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceCalculations.Calendars;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.Extensions;
using AssignmentInspector = Calretec.ExpertEstimation.ClientInfrastructure.Helpers.AssignmentInspector;

namespace Calretec.ExpertEstimation.Client.Views.ResourceCalculationTemplateCalendars
{
    public partial class TemplateCalendarView : UserControl, ICanCancelEditing, IHaveAGrid, IHavePenaltyRateClassificationColumns, IHaveLockScope,
        IHandle<TemplateCalendarCalculationCompletedClientMessage>, IHandle<TemplateCalendarChangedClientMessage>, 
        IHandle<CommitGridEditClientRequest>, IHandle<LayoutRestoredClientMessage>, IHandle<CopySelectedCellsToClipboardClientRequest>, IHandle<RestoreDynamicColumnsClientRequest>
    {
        public TemplateCalendarView()
        {
            InitializeComponent();
            // The handler detaches itself on its first run, so focus is set once and not each time
            // the control is loaded again.
            Loaded += TemplateCalendarLoaded;
        }

        public ClientInfrastructure.Controls.ZoomableGridControl Grid => TemplateCalendarLines;
                
        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }


        private void TemplateCalendarLoaded(object sender, RoutedEventArgs e)
        {
            Loaded -= TemplateCalendarLoaded;
           
            TemplateCalendarGrid.Focus();
        }

        /// <summary>
        /// A read-only calendar (its lock held elsewhere) opens no cell for editing.
        /// </summary>
        private void TemplateCalendarGrid_OnShowingEditor(object sender, ShowingEditorEventArgs e) =>
            e.Cancel = (DataContext as TemplateCalendarViewModel)?.IsReadOnly ?? true;

        /// <summary>
        /// Any cell edit triggers a totals recalculation; if the DataContext is not a
        /// TemplateCalendarViewModel nothing happens.
        /// </summary>
        private void TemplateCalendarGrid_OnCellValueChanged(object sender, CellValueChangedEventArgs e) =>
            (DataContext as TemplateCalendarViewModel)?.CalculateTotals();


        #region Dynamic Penalty Rate Classification Columns

        public void RenameClassificationColumn(IPenaltyRateClassificationViewModel classification)
        {
        }
        public void CancelEditing()
        {
            // Marshalled to the UI thread so callers on other threads can cancel the pending row
            // edit.
            Execute.OnUIThread(() => TemplateCalendarLines.View.CancelRowEdit());
        }

        public void Handle(CommitGridEditClientRequest message)
        {
            Grid.View.CommitEditing();
            // IsHandled is set after committing, so the sender can see the request was served.
            message.IsHandled = true;
        }

        public GridSortInfo GetSortInfo()
        {
            return TemplateCalendarLines.GetSortInfo();
        }

        public void AddPenaltyRateClassificationColumn(IPenaltyRateClassificationViewModel classification)
        {
            // Columns are named "_" plus the Guid in N format (32 hex digits, no hyphens). An
            // existing name means the column is already there, so repeated restore requests add no
            // duplicates.
            if (TemplateCalendarLines.Columns.Any(i => i.Name == "_" + classification.Id.ToString("N")))
            {
                return;
            }

            // Tag keeps the classification Guid for later lookups. The two-way binding indexes the
            // row's PenaltyRateClassifications by that Guid. VisibleIndex copies ColumnTotal's, so
            // the column shows at the total column's position.
            var newColumn = new GridColumn
            {
                Name = "_" + classification.Id.ToString("N"),
                HorizontalHeaderContentAlignment = HorizontalAlignment.Right,
                Tag = classification.Id,
                Header = classification.Name,
                FieldName = classification.Name,
                VisibleIndex = ColumnTotal.VisibleIndex,
                Binding = new Binding($"RowData.Row.PenaltyRateClassifications[{classification.Id}].Value") { Mode = BindingMode.TwoWay, ValidatesOnDataErrors = true },
                Style = FindResource("TemplateCalendarHoursColumnStyle") as Style
            };


            // A null value passes; otherwise the text must convert to decimal and lie within -24
            // to 24 inclusive. For example, "abc" fails conversion and returns early, while "25"
            // converts but fails the range check.
            newColumn.Validate += (sender, args) =>
            {
                decimal result = 0;
                args.IsValid = args.Value == null ||
                               AssignmentInspector.CanConvertStringToDecimal(args.Value.ToString(), out result);

                if (!args.IsValid)
                {
                    args.ErrorContent = "Penalty Rate Classification value must be numeric";
                    args.ErrorType = ErrorType.Default;
                    return;
                }

                if (result < -24 || result > 24)
                {
                    args.IsValid = false;
                    args.ErrorContent = "Penalty Rate Classification value must between -24 and 24";
                    args.ErrorType = ErrorType.Default;
                }
            };

            // Index 1 is the position in the Columns collection, separate from the displayed
            // VisibleIndex set above.
            TemplateCalendarLines.Columns.Insert(1, newColumn);
        }

        public void RemovePenaltyRateClassificationColumn(Guid classificationId)
        {
            // First throws when no column has this Guid, and every column with a non-null Tag must
            // hold a Guid for the cast.
            var column = TemplateCalendarLines.Columns.First(c => c.Tag != null && (Guid)c.Tag == classificationId);
            TemplateCalendarLines.Columns.Remove(column);
        }

        public void RenamePenaltyRateClassificationColumn(
            IPenaltyRateClassificationViewModel classification)
        {
            // FirstOrDefault makes renaming an absent column a no-op, unlike removal.
            var column = TemplateCalendarLines.Columns.FirstOrDefault(c => c.Tag != null && (Guid)c.Tag == classification.Id);

            if (column != null)
            {
                column.Header = classification.Name;
            }
        }
        public void Handle(LayoutRestoredClientMessage clientMessage)
        {
            // Views whose DataContext has no classifications are left as they are.
            if (!(DataContext is IHaveCalendarTemplatePenaltyRateClassifications vm))
            {
                return;
            }

            //show all dynamic columns when the view first loads, this is hidden by default when there are no valid dynamic columns to show
            vm.PenaltyRateClassifications.ForEach(a =>
            {
                // Classifications without a matching column are skipped.
                var column = TemplateCalendarLines.Columns.FirstOrDefault(c => c.Tag != null && a.Id == (Guid)c.Tag);

                if (column == null)
                {
                    return;
                }

                column.Visible = true;
            });
        }

        #endregion


        public void Handle(TemplateCalendarChangedClientMessage clientMessage)
        {
            // Recomputes the grid's total summary after the calendar changes.
            Grid.UpdateTotalSummary();
        }

        public void Handle(TemplateCalendarCalculationCompletedClientMessage message)
        {
            Grid.UpdateTotalSummary();
        }

        public void Handle(CopySelectedCellsToClipboardClientRequest message)
        {
            message.IsHandled = true;
            message.ClipboardFormats = Grid.GetSelectedContentsForClipboard();
        }

        public void Handle(RestoreDynamicColumnsClientRequest message)
        {
            // The request is marked handled before the DataContext check, so it counts as served
            // even when no columns are added.
            message.IsHandled = true;

            if (!(DataContext is IHaveCalendarTemplatePenaltyRateClassifications vm))
            {
                return;
            }

            foreach (var classification in vm.PenaltyRateClassifications)
            {
                AddPenaltyRateClassificationColumn(classification);
            }
        }
    }
}
