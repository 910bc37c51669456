/*
 * Filters the lookup's items on Name, Description, Path and Unit at once. A typed value that
 * matches no item is never added as a new item; the edit value is cleared instead.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Grid.LookUp;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls.LookupEditEx
{
    public class CodeLookupEditStrategyEx : LookupEditStrategyEx
    {
        public CodeLookupEditStrategyEx(LookUpEdit editor) : base(editor) { }

        protected override CriteriaOperator CreateDisplayFilterCriteria(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                // An empty criteria string sets no condition, so every item stays in the list.
                return CriteriaOperator.Parse(string.Empty);
            }

            // Matches the text anywhere in any of the four fields; the text is passed once per
            // field as a parameter.
            var criteria = new List<string>
            {
                "Contains([Name], ?)",
                "Contains([Description], ?)",
                "Contains([Path], ?)",
                "Contains([Unit], ?)"
            };
            // For the text "beam" this parses four Contains terms joined by OR, with "beam" bound
            // to each of the four placeholders.
            return CriteriaOperator.Parse(string.Join(" OR ", criteria), Enumerable.Repeat<object>(text, criteria.Count).ToArray());
        }

        public override bool ProcessNewValue(string editText)
        {
            // Passing an empty string makes LookupEditStrategyEx set EditValue to null and return
            // false, whatever editText holds.
            return base.ProcessNewValue(string.Empty);
        }
    }
}
