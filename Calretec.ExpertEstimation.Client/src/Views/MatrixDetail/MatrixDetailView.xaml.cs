/*
 * Code-behind for the matrix item grid, which adds, removes and updates one editable column per
 * matrix attribute held by the DataContext. _matrixAttributeColumns maps each attribute id to its
 * column and is the record the refresh handler diffs against the view model's attributes. Columns
 * bind two-way to the row's attribute value by id, accept only values convertible to decimal, and
 * are read-only for output attributes. Typed values also go back to MatrixDetailViewModel through
 * the cell-changed handler. Other handlers cancel row edits, copy selected cells, and re-show
 * attribute columns after a layout restore.
 */
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.Client.ViewModels.MatrixDetail;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.MatrixDetail;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Helpers;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Linq;
using System.Windows;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;

namespace Calretec.ExpertEstimation.Client.Views.MatrixDetail
{
    public partial class MatrixDetailView : IHaveAGrid, IHaveLockScope, ICanCancelEditing,
                                            IHandle<CancelMatrixItemEditClientMessage>,
                                            IHandle<RefreshMatrixAttributeColumnsScopedClientMessage>,
                                            IHandle<LayoutRestoredClientMessage>,
                                            IHandle<CopySelectedCellsToClipboardClientRequest>,
                                            IHandle<RestoreDynamicColumnsClientRequest>
    {
        #region Fields

        /// <summary>
        /// Keyed by attribute id; an entry is written only when AddMatrixAttributeColumn actually
        /// adds a column, and removed together with its grid column.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<Guid, GridColumn>
            _matrixAttributeColumns =
                new System.Collections.Generic.Dictionary<Guid, GridColumn>();

        #endregion

        #region Constructors

        public MatrixDetailView()
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }

        #endregion

        #region Methods

        public void CancelEditing()
        {
            // Runs on the UI thread because the request may arrive from another thread and grid
            // views must be touched on the dispatcher thread.
            Execute.OnUIThread(() => ItemsGrid.View.CancelRowEdit());
        }

        public void Handle(CancelMatrixItemEditClientMessage clientMessage)
        {
            CancelEditing();
        }

        public void Handle(CopySelectedCellsToClipboardClientRequest message)
        {
            message.IsHandled = true;
            message.ClipboardFormats = Grid.GetSelectedContentsForClipboard();
        }

        public void Handle(LayoutRestoredClientMessage clientMessage)
        {
            var viewModel = DataContext as IHaveAttributes<IMatrixAttributeViewModel>;

            // BeginUpdate and EndUpdate batch the removals and re-adds so the grid relayouts once.
            Grid.Columns.BeginUpdate();
            viewModel?.Attributes.ForEach(
                a =>
                    {
                        var column = Grid.Columns.GetColumnByFieldName(a.Name);
                        if (column is null)
                        {
                            return;
                        }

                        // Each attribute column found by field name is taken out and re-added with
                        // its visible index reset and Visible set, undoing whatever hiding or
                        // placement the restored layout gave it.
                        Grid.Columns.Remove(column);
                        column.VisibleIndex = -1;
                        column.Visible = true;
                        Grid.Columns.Add(column);
                    });

            Grid.Columns.EndUpdate();
        }

        public void Handle(RefreshMatrixAttributeColumnsScopedClientMessage message)
        {
            if (!(DataContext is IHaveAttributes<IMatrixAttributeViewModel> viewModel))
            {
                return;
            }

            // Diffs the view model's attributes against the tracked columns by id; for example
            // tracked {A, B} and attributes {B, C} give added C, removed A, updated B.
            var vmAttributes = viewModel.Attributes;
            var vmAttributeIds = vmAttributes.Select(i => i.Id).ToArray();

            var addedAttributes = vmAttributes.Where(i => !_matrixAttributeColumns.ContainsKey(i.Id)).ToArray();
            var removedAttributeIds = _matrixAttributeColumns.Keys.Where(i => !vmAttributeIds.Contains(i)).ToArray();
            // Computed before AddAttributes runs, so attributes added in this pass are not also
            // updated.
            var updatedAttributes = vmAttributes.Where(i => _matrixAttributeColumns.Keys.Contains(i.Id)).ToArray();

            AddAttributes(addedAttributes);
            RemoveAttributes(removedAttributeIds);
            UpdateAttributes(updatedAttributes);
        }

        public void AddAttributes(IMatrixAttributeViewModel[] addedAttributes)
        {
            addedAttributes.ForEach(AddMatrixAttributeColumn);
        }

        public void RemoveAttributes(Guid[] idsToRemove)
        {
            // ToArray snapshots the matches before the loop removes entries, since a Dictionary
            // cannot be changed while it is enumerated.
            _matrixAttributeColumns.Where(ma => idsToRemove.Contains(ma.Key))
                                   .ToArray()
                                   .ForEach(rc =>
                                       {
                                           ItemsGrid.Columns.Remove(rc.Value);
                                           _matrixAttributeColumns.Remove(rc.Key);
                                       });
        }

        public void UpdateAttributes(IMatrixAttributeViewModel[] updatedAttributes)
        {
            foreach (var attribute in updatedAttributes)
            {
                // Uses the indexer, so each id passed here must already be tracked; the refresh
                // handler ensures that.
                var column = _matrixAttributeColumns[attribute.Id];
                if (column is null)
                {
                    // A null column returns from the whole method, so attributes after it in the
                    // array are not updated.
                    return;
                }

                var isReadOnly = IsReadOnly(attribute.AttributeType);
                column.ReadOnly = isReadOnly;
                // ReadOnly and AllowEditing are both set so the column's editability follows the
                // attribute type.
                column.AllowEditing = isReadOnly ? DevExpress.Utils.DefaultBoolean.False : DevExpress.Utils.DefaultBoolean.True;
                ApplyAttributeHeaderTemplate(column, attribute.AttributeType);
            }
        }

        public void Handle(RestoreDynamicColumnsClientRequest message)
        {
            // Marked handled before the DataContext check, so the request counts as handled even
            // when there is nothing to restore.
            message.IsHandled = true;
            if (!(DataContext is IHaveAttributes<IMatrixAttributeViewModel> viewModel))
            {
                return;
            }

            foreach (var attribute in viewModel.Attributes)
            {
                // Columns whose generated name already exists in the grid are skipped inside
                // AddMatrixAttributeColumn, so repeating this does not duplicate them.
                AddMatrixAttributeColumn(attribute);
            }
        }

        #endregion

        #region IHaveAGrid Members

        public ZoomableGridControl Grid => ItemsGrid;

        #endregion

        #region IHaveLockScope Members

        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        #endregion

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            ItemsGrid.Focus();
            Loaded -= OnLoaded;
        }

        private void AddMatrixAttributeColumn(IMatrixAttributeViewModel matrixAttribute)
        {
            // The prefixed name is turned into a valid element name and used to detect an existing
            // column; if one exists, nothing is added and the dictionary is left unchanged.
            var columnName = $"ma_{matrixAttribute.Name}";
            var validColumnName = columnName.GenerateValidFrameworkElementName();

            if (Grid.Columns.Any(i => i.Name == validColumnName))
            {
                return;
            }

            // Tag holds the attribute id for TableView_OnCellValueChanged, while the binding reads
            // and writes the row's Attributes entry for that id two-way and surfaces data errors.
            var column = new GridColumn
                             {
                                 Name = validColumnName,
                                 Tag = matrixAttribute.Id,
                                 Header = matrixAttribute.Name,
                                 FieldName = matrixAttribute.Name,
                                 ReadOnly = IsReadOnly(matrixAttribute.AttributeType),
                                 AllowEditing = IsReadOnly(matrixAttribute.AttributeType)
                                     ? DevExpress.Utils.DefaultBoolean.False
                                     : DevExpress.Utils.DefaultBoolean.True,
                                 Style = FindResource("MatrixAttributeColumnStyle") as Style,
                                 Binding = new System.Windows.Data.Binding($"RowData.Row.Attributes[{matrixAttribute.Id}].Value")
                                               {
                                                   Mode = System.Windows.Data.BindingMode.TwoWay,
                                                   ValidatesOnDataErrors = true
                                               }
                             };

            ApplyAttributeHeaderTemplate(column, matrixAttribute.AttributeType);

            // Any value whose text cannot convert to decimal is rejected with a message; a
            // convertible value passes without error content.
            column.Validate += (sender, args) =>
                {
                    decimal value;
                    args.IsValid = AssignmentInspector.CanConvertStringToDecimal($"{args.Value}", out value);
                    if (args.IsValid)
                    {
                        return;
                    }

                    args.ErrorContent = "Matrix attribute value must be numeric";
                    args.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Default;
                };

            Grid.Columns.Add(column);
            // Indexer assignment replaces any earlier column stored under the same id rather than
            // throwing.
            _matrixAttributeColumns[matrixAttribute.Id] = column;
        }

        /// <summary>
        /// A value typed into an attribute's cell (the column's Tag is the attribute's id) goes to
        /// the screen, which sends it on.
        /// </summary>
        private void TableView_OnCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Only rows that are MatrixItemViewModel and columns tagged with a Guid, meaning
            // attribute columns, reach the view model.
            if (e.Row is MatrixItemViewModel row && e.Column.Tag is Guid attributeId)
            {
                (DataContext as MatrixDetailViewModel)?.UpdateAttribute(row, attributeId, e.Value);
            }
        }

        /// <summary>
        /// Only Output attributes are read-only; every other type can be edited.
        /// </summary>
        private bool IsReadOnly(MatrixAttributeType attributeType) => attributeType == MatrixAttributeType.Output;

        private void ApplyAttributeHeaderTemplate(GridColumn column, MatrixAttributeType attributeType)
        {
            // Output columns get the output header template; other columns get null so that a
            // column that stops being Output loses it on update.
            column.HeaderTemplate = IsReadOnly(attributeType)
                  ? (DataTemplate)FindResource("OutputAttributeHeaderTemplate")
                  : null;
        }
    }
}
