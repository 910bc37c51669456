/*
 * Serves as the base for summary generators. GenerateItem reserves an id and then lets the
 * subclass build its items under it. RollUpChildValues later totals the direct children into that
 * item and sets its percentages. GenerateItem must run first, because it sets SummaryItemId and
 * the item must already be in Items.
 */
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies
{
    public abstract class GenerateValuesBase : IGenerateSummaryAnalysisValue
    {
        protected int SummaryItemId { get; private set; }

        public virtual void RollUpChildValues(AnalysisContext context)
        {
            // Only direct children are matched, and their totals are taken as they stand, so
            // deeper levels need rolling up first to be included.
            var childItems = context.Items.Values.Where(i => i.ParentId == SummaryItemId).ToArray();

            var thisItem = context.Items[SummaryItemId];

            thisItem.CombineTotals(childItems);
            thisItem.SetPercentages(context);
        }

        public void GenerateItem(AnalysisContext context)
        {
            // The id is reserved before ConstructItems so that the subclass can use SummaryItemId
            // for its own item and as the parent of its children.
            SummaryItemId = context.GenerateId();
            ConstructItems(context);
        }

        protected abstract void ConstructItems(AnalysisContext context);
    }
}
