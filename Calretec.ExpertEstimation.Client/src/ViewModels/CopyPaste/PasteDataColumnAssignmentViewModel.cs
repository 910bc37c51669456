/*
 * Lets the user map pasted columns to fields before a paste runs. The caller first passes
 * RefreshData the paste model, the field enum types and the pasted cells. RefreshData keeps the
 * model and the continue callback, takes the usable field names from the model, loads the cells
 * into it and refreshes every binding. AssignField then changes one column's mapping and re-checks
 * the model's validity, which gates Continue. Continue runs the callback before closing with true,
 * and Cancel closes with false; until RefreshData runs, Rows is null, Columns is empty and
 * CanContinue is false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CopyPaste
{
    /// <summary>
    /// Dialog in which the user maps each pasted column to a field (or to none) and unticks rows
    /// not to paste. Continue closes it with true after running the caller's continue callback,
    /// when the mapping is valid.
    /// </summary>
    public class PasteDataColumnAssignmentViewModel : PopupViewModel
    {
        private MulticolumnPasteModel _model;
        private Action _onContinue;
        private string _contextDescription;

        public PasteDataColumnAssignmentViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)
            : base(clientEventBroker, securityProvider)
        {
            DisplayName = "Paste";
            FunctionName = "Paste";
            HeaderText = "Assign the pasted columns to fields";
        }

        public string FunctionName { get; set; }

        public string HeaderText { get; set; }

        /// <summary>
        /// What the dialog asks of the user, naming what is pasted into.
        /// </summary>
        public virtual string ExplanationText =>
            $"Choose the field each pasted column goes to in {_contextDescription}. Columns set to {MulticolumnPasteModel.NoneFieldName} are not pasted; untick rows to leave them out.";

        public MulticolumnPasteModel Model => _model;

        /// <summary>
        /// Empty until RefreshData runs, so any AssignField call before then maps the column to
        /// None.
        /// </summary>
        public IReadOnlyList<string> AvailableFields { get; private set; } = Array.Empty<string>();

        public BindableCollection<RowPasteModel> Rows => _model?.Rows;

        public IEnumerable<ColumnPasteModel> Columns => _model?.Columns ?? Enumerable.Empty<ColumnPasteModel>();

        /// <summary>
        /// Comparing with true turns a missing model into false.
        /// </summary>
        public bool CanContinue => _model?.IsValid == true;

        public void RefreshData(MulticolumnPasteModel model, Type fieldType, string[][] cellsByRow, Type targetType,
            string contextDescription, Action onContinue)
        {
            RefreshData(model, new[] { fieldType }, cellsByRow, targetType, contextDescription, onContinue);
        }

        public void RefreshData(MulticolumnPasteModel model, Type[] fieldTypes, string[][] cellsByRow, Type targetType,
            string contextDescription, Action onContinue)
        {
            _model = model ?? throw new ArgumentNullException(nameof(model));
            _onContinue = onContinue;
            // A blank description falls back to the target type's name; with both missing, the
            // explanation shows an empty name in its place.
            _contextDescription = string.IsNullOrWhiteSpace(contextDescription) ? targetType?.Name : contextDescription;

            AvailableFields = model.GetAvailableFieldNames(fieldTypes ?? Array.Empty<Type>());
            model.Load(cellsByRow, fieldTypes);

            // An empty property name tells bindings that every property changed, so the new rows,
            // columns, fields and texts all reload.
            NotifyOfPropertyChange(string.Empty);
        }

        /// <summary>
        /// Maps a column to a field (None maps it to nothing).
        /// </summary>
        public void AssignField(ColumnPasteModel column, string fieldName)
        {
            if (column == null)
            {
                return;
            }

            // A name not in AvailableFields, such as null or a misspelt name, is stored as None
            // rather than as given; the setter also renames the column's cells.
            column.FieldName = AvailableFields.Contains(fieldName) ? fieldName : MulticolumnPasteModel.NoneFieldName;
            // Only validity depends on the mapping, so CanContinue is the one property raised.
            NotifyOfPropertyChange(nameof(CanContinue));
        }

        public void Continue()
        {
            if (!CanContinue)
            {
                return;
            }

            // The callback runs before the dialog closes; a null callback, which the sync dialog
            // passes, is skipped and the dialog still closes with true.
            _onContinue?.Invoke();
            TryClose(true);
        }

        public void Cancel()
        {
            TryClose(false);
        }
    }
}
