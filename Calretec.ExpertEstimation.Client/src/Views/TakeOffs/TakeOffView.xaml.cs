/*
 * Code-behind for the take-off lines grid, which adds, renames and removes one numeric column per
 * take-off attribute at run time and reacts to messages received through Caliburn.Micro's IHandle
 * interface. Each attribute column carries its attribute id in Tag and is tracked by id in a
 * dictionary. Adding a line is a two-step exchange: the button click marks the view as waiting,
 * and the later line-added message moves focus to the new row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffs;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Helpers;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Views.TakeOffs
{
    /// <summary>
    /// Interaction logic for TakeOffView.xaml
    /// </summary>
    public partial class TakeOffView : UserControl, ICanCancelEditing, IHaveAGrid, IHaveAttributeColumns, IHaveLockScope,
        IHandle<TakeOffCalculationCompletedClientMessage>,
        IHandle<InitialTakeOffLineAddedClientMessage>,
        IHandle<CommitGridEditClientRequest>,
        IHandle<LayoutRestoredClientMessage>,
        IHandle<CopySelectedCellsToClipboardClientRequest>,
        IHandle<RestoreDynamicColumnsClientRequest>
    {
        #region Fields

        /// <summary>
        /// Maps attribute id to its column; used to skip duplicates when adding and to reorder
        /// columns, and cleared per id on removal.
        /// </summary>
        private readonly IDictionary<Guid, GridColumn> _attributeColumns = new Dictionary<Guid, GridColumn>();
        /// <summary>
        /// Set by AddLineClick and cleared by the line-added handler, so focus moves only when this
        /// view asked for the line.
        /// </summary>
        private bool _awaitingLineInsertion;

        #endregion

        public TakeOffView()
        {
            InitializeComponent();
            Loaded += TakeOffLoaded;
        }

        #region Properties

        public ZoomableGridControl Grid => TakeOffLines;

        public Guid LockScope
        {
            get;
            private set;
        }

        #endregion

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        private void TakeOffLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            TakeOffGrid.Focus();
        }

        public void RenameTakeOffAttributeColumn(ITakeOffAttributeViewModel attribute)
        {
            // Columns are matched by the attribute id in Tag; with no match nothing happens. Only
            // the header changes, while Name and FieldName keep the name given at creation.
            var columnToRename = TakeOffLines.Columns.FirstOrDefault(c => c.Tag != null && (Guid)c.Tag == attribute.Id);

            if (columnToRename != null)
            {
                columnToRename.Header = attribute.Name;
            }
        }

        private void ResetAttributeColumnIndexes()
        {
            // Each column is pulled out and reinserted at collection index 3 with the Total
            // column's visible index, so a column reinserted later lands in front of those
            // reinserted before it; the batch update avoids a relayout per move.
            Grid.Columns.BeginUpdate();
            foreach (var column in _attributeColumns.Values)
            {
                TakeOffLines.Columns.Remove(column);
                column.VisibleIndex = Total.VisibleIndex;
                TakeOffLines.Columns.Insert(3, column);
            }

            Grid.Columns.EndUpdate();
        }

        public void AddTakeOffAttributeColumns(ITakeOffAttributeViewModel[] attributes)
        {
            // Grid columns belong to the UI thread, so the work is marshalled there, and the
            // begin/end pair batches all inserts into one update.
            Execute.OnUIThread(() =>
                {
                    TakeOffLines.Columns.BeginUpdate();
                    attributes.ForEach(AddTakeOffAttributeColumn);
                    TakeOffLines.Columns.EndUpdate();
                });
        }

        private void AddTakeOffAttributeColumn(ITakeOffAttributeViewModel attribute)
        {
            var sanitizedAttributeName = ("udc_" + attribute.Name).GenerateValidFrameworkElementName();

            // An attribute that already has a column is skipped, so repeated add or restore calls
            // leave the grid unchanged.
            if (_attributeColumns.ContainsKey(attribute.Id))
            {
                return;
            }
            var col = new GridColumn();
            col.Name = "_" + sanitizedAttributeName;
            col.HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Right;
            col.Tag = attribute.Id;
            col.Header = attribute.Name;
            col.FieldName = attribute.Name;
            col.VisibleIndex = Total.VisibleIndex;

            // Binds two-way to the row's Attributes indexer keyed by this attribute's id, so edits
            // write straight back to the attribute value; ValidatesOnDataErrors also surfaces data
            // errors reported by the bound source.
            col.Binding = new System.Windows.Data.Binding("RowData.Row.Attributes[" + attribute.Id + "].Value")
                          {
                              Mode = System.Windows.Data.BindingMode.TwoWay,
                              ValidatesOnDataErrors = true
                          };

            col.Style = (System.Windows.Style)FindResource("TakeOffAttributeColumnStyle");
            col.Validate += (sender, args) =>
            {
                decimal value;
                // A null value, such as a cleared cell, is accepted; anything else must pass the
                // decimal conversion check or the cell gets the numeric error message.
                args.IsValid = args.Value == null ||
                               AssignmentInspector.CanConvertStringToDecimal(args.Value.ToString(), out value);
                if (!args.IsValid)
                {
                    args.ErrorContent = "Take Off attribute value must be numeric";
                    args.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Default;
                }
            };

            TakeOffLines.Columns.Insert(3, col);
            _attributeColumns[attribute.Id] = col;
        }

        public void CancelEditing()
        {
            Execute.OnUIThread(() =>
                {
                    TakeOffLines.View.CancelRowEdit();
                });
        }

        public void Handle(InitialTakeOffLineAddedClientMessage clientMessage)
        {
            // Focus goes to the Comment column of row handle 0, and the flag is cleared so later
            // line-added messages are ignored.
            if (_awaitingLineInsertion)
            {
                TakeOffGrid.Focus();
                TakeOffGrid.DataControl.CurrentColumn = TakeOffLines.Columns["Comment"];
                TakeOffGrid.FocusedRowHandle = 0;
                _awaitingLineInsertion = false;
            }
        }

        public void Handle(CommitGridEditClientRequest message)
        {
            Grid.View.CommitEditing();
            message.IsHandled = true;
        }

        /// <summary>
        /// Both editor events reach the view model only when DataContext is a TakeOffViewModel;
        /// otherwise the null-conditional call does nothing.
        /// </summary>
        private void TakeOffGrid_OnShowingEditor(object sender, ShowingEditorEventArgs e) => (DataContext as TakeOffViewModel)?.BeginningEdit(e);

        private void TakeOffGrid_OnHiddenEditor(object sender, EditorEventArgs e) => (DataContext as TakeOffViewModel)?.CellEditEnded(e);

        private void AddLineClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // The flag is set before AddInitialLine runs, so a line-added message raised during or
            // after that call finds it set.
            _awaitingLineInsertion = true;
            (DataContext as TakeOffViewModel)?.AddInitialLine();
        }

        public void Handle(TakeOffCalculationCompletedClientMessage message)
        {
            if (((TakeOffViewModel)DataContext).Id != message.TakeOffId)
            {
                return;
            }

            TakeOffLines.RefreshData();
        }

        public void RemoveTakeOffAttributeColumn(Guid attributeId)
        {
            TakeOffLines.Columns.BeginUpdate();
            // First throws InvalidOperationException when no column carries this id in Tag; the
            // dictionary entry is removed only after the grid column is gone.
            var columnToDelete = TakeOffLines.Columns.First(c => c.Tag != null && (Guid)c.Tag == attributeId);
            TakeOffLines.Columns.Remove(columnToDelete);
            TakeOffLines.Columns.EndUpdate();
            _attributeColumns.Remove(attributeId);
        }

        public void Handle(LayoutRestoredClientMessage clientMessage)
        {
            if (DataContext is not IHaveAttributes<ITakeOffAttributeViewModel> vm)
            {
                return;
            }

            foreach (var att in vm.Attributes)
            {
                // Each attribute's column is made visible again after the layout restore; if one
                // attribute has no column, the handler returns there, leaving later columns as
                // they are and skipping the reordering.
                var col = TakeOffLines.Columns.FirstOrDefault(col => col.Tag != null && att.Id == (Guid)col.Tag);
                if (col == null)
                {
                    return;
                }

                col.Visible = true;
            }

            ResetAttributeColumnIndexes();
        }

        public void Handle(CopySelectedCellsToClipboardClientRequest message)
        {
            message.IsHandled = true;
            message.ClipboardFormats = Grid.GetSelectedContentsForClipboard();
        }

        public void Handle(RestoreDynamicColumnsClientRequest message)
        {
            // The request is marked handled before the data-context check, so it counts as handled
            // even when no columns can be added.
            message.IsHandled = true;

            if (DataContext is not IHaveAttributes<ITakeOffAttributeViewModel> vm)
            {
                return;
            }
            TakeOffLines.Columns.BeginUpdate();

            // Each attribute goes through the same add path, so attributes that already have a
            // column are skipped and only missing ones are created.
            foreach (var attribute in vm.Attributes)
            {
                AddTakeOffAttributeColumn(attribute);
            }


            TakeOffLines.Columns.EndUpdate();
        }
    }
}
