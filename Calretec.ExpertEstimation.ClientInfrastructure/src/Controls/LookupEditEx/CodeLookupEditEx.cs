/*
 * Adapts the lookup to items implementing ICodeLookupItem. The selected row's Id becomes the edit
 * value and its Name the display text; with no such row, these are Guid.Empty and an empty string.
 * Matching searches the popup's filtered items, and CodeLookupEditStrategyEx is plugged in for
 * filtering and new-value handling.
 */
using System;
using System.Linq;
using DevExpress.Xpf.Editors;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls.LookupEditEx
{
    public class CodeLookupEditEx : LookUpEditEx
    {
        protected override object GetGridControlCurrentItemEditValue()
        {
            return Grid.SelectedItem is ICodeLookupItem currentItem ? currentItem.Id : Guid.Empty;
        }

        protected override string GetGridControlCurrentItemDisplayTextValue()
        {
            return Grid.SelectedItem is ICodeLookupItem currentItem ? currentItem.Name : string.Empty;
        }

        protected override object GetNewCurrentItemBasedOnDisplayText()
        {
            // Calvetro match on the trimmed text, ignoring case.
            return FilteredItems.Cast<ICodeLookupItem>().ToArray().FirstOrDefault(f => f.Name.Equals(DisplayText.Trim(), System.StringComparison.InvariantCultureIgnoreCase));
        }

        protected override object GetFirstMatchInList()
        {
            // Returns null when the current filter leaves no items.
            return FilteredItems.Cast<ICodeLookupItem>().ToArray().FirstOrDefault();
        }

        protected override EditStrategyBase ConstructLookupEditStrategy()
        {
            return new CodeLookupEditStrategyEx(this);
        }
    }
}
