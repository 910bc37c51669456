/*
 * Lookup editor over plain strings: each string serves as both the edit value and the display
 * text. Pressing Return with the popup closed and non-blank text sends the typed text to the
 * strategy's ProcessNewValue and marks the key handled. Matching typed text against the list is
 * exact apart from trimming. The strategy keeps rows whose string contains the typed text.
 */
using System;
using System.Linq;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.EditStrategy;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.LookUp;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls.LookupEditEx
{
    public class UnitLookupEditEx : LookUpEditEx
    {
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // With the popup open, or with blank text, Return goes to the base handling unchanged.
            if (e.Key == Key.Return &&
                !IsPopupOpen &&
                !string.IsNullOrWhiteSpace(DisplayText))
            {
                ((TextEditStrategy)LookupEditStrategy).ProcessNewValue(DisplayText);
                e.Handled = true;
            }

            // The base handler still runs after Return is marked handled.
            base.OnPreviewKeyDown(e);
        }

        protected override object GetGridControlCurrentItemEditValue()
        {
            // The edit value is the display string itself, so both are null when the current item
            // is not a string.
            return GetGridControlCurrentItemDisplayTextValue();
        }

        protected override string GetGridControlCurrentItemDisplayTextValue()
        {
            return GetGridControl().CurrentItem as string;
        }

        protected override object GetNewCurrentItemBasedOnDisplayText()
        {
            // Case-sensitive, unlike the other lookups: "m2" does not match "M2". Only the typed
            // text is trimmed, not the list items.
            return FilteredItems.Cast<string>()
                .ToArray()
                .FirstOrDefault(f => f.Equals(DisplayText.Trim(), StringComparison.InvariantCulture));
        }

        protected override object GetFirstMatchInList()
        {
            var grid = GetGridControl();
            // First row in the grid's current order; null when the grid has no rows.
            return (string)grid.GetRow(0);
        }

        protected override EditStrategyBase ConstructLookupEditStrategy()
        {
            return new UnitLookupEditStrategyEx(this);
        }
    }

    public class UnitLookupEditStrategyEx : LookupEditStrategyEx
    {
        public UnitLookupEditStrategyEx(LookUpEdit editor) : base(editor)
        {
        }

        protected override DevExpress.Data.Filtering.CriteriaOperator CreateDisplayFilterCriteria(string text)
        {
            if (string.IsNullOrEmpty(text)) return DevExpress.Data.Filtering.CriteriaOperator.Parse(string.Empty);

            // The lambda's parameter is the row string itself, so the filter keeps rows whose
            // whole value contains the text.
            return DevExpress.Data.Filtering.CriteriaOperator.FromLambda<string>(str => str.Contains(text));
        }
    }
}
