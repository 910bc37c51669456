/*
 * Lookup editor for rows implementing IMatrixLookupItem, identified by MatrixItemIdentifier. The
 * editor's overrides turn the grid's current item into the edit value and display text, match
 * typed text against the identifier's string form, and build the strategy that filters rows. The
 * strategy keeps rows whose MatrixName or MatrixItemName contains the typed text. It hands an
 * empty string to the base new-value handling in place of the typed text.
 */
using System;
using System.Linq;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.LookUp;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls.LookupEditEx
{
    public class MatrixLookupEditEx : LookUpEditEx
    {
        protected override object GetGridControlCurrentItemEditValue()
        {
            var currentItem = GetGridControl().CurrentItem as IMatrixLookupItem;
            // Null when the grid's current item is not a matrix item.
            return currentItem?.MatrixItemIdentifier;
        }

        protected override string GetGridControlCurrentItemDisplayTextValue()
        {
            var currentItem = GetGridControl().CurrentItem as IMatrixLookupItem;
            return currentItem?.MatrixItemIdentifier.ToString();
        }

        protected override object GetNewCurrentItemBasedOnDisplayText()
        {
            // Compares the trimmed display text with each identifier's string form, ignoring case,
            // and takes the first match in filtered order. Cast throws if FilteredItems holds a
            // non-matrix item.
            return FilteredItems.Cast<IMatrixLookupItem>()
                .ToArray()
                .FirstOrDefault(f => f.MatrixItemIdentifier.ToString()
                           .Equals(DisplayText.Trim(), StringComparison.InvariantCultureIgnoreCase));
        }

        protected override object GetFirstMatchInList()
        {
            return FilteredItems.Cast<IMatrixLookupItem>()
                .ToArray()
                .FirstOrDefault();
        }

        protected override EditStrategyBase ConstructLookupEditStrategy()
        {
            return new MatrixLookupEditStrategyEx(this);
        }
    }

    public class MatrixLookupEditStrategyEx : LookupEditStrategyEx
    {
        public MatrixLookupEditStrategyEx(LookUpEdit editor) : base(editor)
        {
        }

        protected override DevExpress.Data.Filtering.CriteriaOperator CreateDisplayFilterCriteria(string text)
        {
            // With no text, the criteria comes from parsing an empty string, and no Contains
            // condition is built.
            if (string.IsNullOrEmpty(text)) return DevExpress.Data.Filtering.CriteriaOperator.Parse(string.Empty);

            // The same text fills both ? placeholders; for example, "ab" keeps rows whose
            // MatrixName or MatrixItemName contains "ab".
            return DevExpress.Data.Filtering.CriteriaOperator.Parse("Contains([MatrixName], ?) OR Contains([MatrixItemName], ?)",
                                                                    text, text);
        }

        public override bool ProcessNewValue(string editText)
        {
            // The typed text is replaced by an empty string before the base handling runs.
            return base.ProcessNewValue(string.Empty);
        }
    }
}
