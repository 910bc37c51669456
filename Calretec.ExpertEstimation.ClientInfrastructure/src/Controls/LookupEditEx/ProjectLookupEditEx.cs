/*
 * Lookup editor for IProjectLookupItem rows, keyed by Id and shown by Name. Unlike the matrix and
 * resource lookups, it reads the grid's SelectedItem. With no project selected, it yields
 * Guid.Empty and an empty string instead of null. The strategy searches nine text columns with the
 * one typed term and discards typed text in new-value handling.
 */
using System;
using System.Linq;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.LookUp;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls.LookupEditEx
{
    public class ProjectLookupEditEx : LookUpEditEx
    {
        protected override object GetGridControlCurrentItemEditValue()
        {
            var currentItem = GetGridControl().SelectedItem as IProjectLookupItem;
            // The ?? Guid.Empty fallback means the edit value is never null, only an empty Guid.
            return currentItem?.Id ?? Guid.Empty;
        }

        protected override string GetGridControlCurrentItemDisplayTextValue()
        {
            var currentItem = GetGridControl().SelectedItem as IProjectLookupItem;
            return currentItem?.Name ?? string.Empty;
        }

        protected override object GetNewCurrentItemBasedOnDisplayText()
        {
            // Trimmed display text compared with Name, ignoring case; the first match in filtered
            // order wins.
            return FilteredItems.Cast<IProjectLookupItem>()
                .ToArray()
                .FirstOrDefault(f => f.Name.Equals(DisplayText.Trim(), StringComparison.InvariantCultureIgnoreCase));
        }

        protected override object GetFirstMatchInList()
        {
            return FilteredItems.Cast<IProjectLookupItem>()
                .ToArray()
                .FirstOrDefault();
        }

        protected override EditStrategyBase ConstructLookupEditStrategy()
        {
            return new ProjectLookupEditStrategyEx(this);
        }
    }

    public class ProjectLookupEditStrategyEx : LookupEditStrategyEx
    {
        public ProjectLookupEditStrategyEx(LookUpEdit editor) : base(editor)
        {
        }

        protected override DevExpress.Data.Filtering.CriteriaOperator CreateDisplayFilterCriteria(string text)
        {
            if (string.IsNullOrEmpty(text)) return DevExpress.Data.Filtering.CriteriaOperator.Parse(string.Empty);

            // Each term carries one ? placeholder, matched below by one copy of the text.
            var filterTerms = new System.Collections.Generic.List<string>
            {
                "Contains([Name], ?)",
                "Contains([ProjectReferenceCode], ?)",
                "Contains([FolderName], ?)",
                "Contains([FolderPath], ?)",
                "Contains([Description], ?)",
                "Contains([Client], ?)",
                "Contains([ProjectType], ?)",
                "Contains([ProjectStatus], ?)",
                "Contains([TenderNumber], ?)"
            };

            // Enumerable.Repeat supplies the text once per term, so the counts stay equal if a
            // term is added or removed. For example, "bridge" keeps a row whose Client or
            // TenderNumber contains "bridge".
            return DevExpress.Data.Filtering.CriteriaOperator.Parse(string.Join(" OR ", filterTerms),
                Enumerable.Repeat<object>(text, filterTerms.Count).ToArray());
        }

        public override bool ProcessNewValue(string editText)
        {
            // Typed text is dropped; the base receives an empty string.
            return base.ProcessNewValue(string.Empty);
        }
    }
}
