/*
 * Builds the root summary item for the project, starting from the project's margin total, and
 * later replaces its cost totals with the sum of its children while merging their unit-quantity
 * and carbon-factor lookups.
 */
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.Project
{
    public class GenerateProjectValues : GenerateValuesBase, IGenerateProjectSummaryAnalysisValue
    {
        public GenerationOrderEnum Order => GenerationOrderEnum.ProjectSummary;

        protected override void ConstructItems(AnalysisContext context)
        {
            // Total starts as the contract value, so its percentage of contract value is based on
            // the full project total.
            var item = new ProjectRootSummaryItemDto(context.Project.Name) { Id = SummaryItemId, Total = context.ProjectMarginResults.ProjectTotal };
            item.SetPercentages(context);

            context.Items[SummaryItemId] = item;
        }

        public override void RollUpChildValues(AnalysisContext context)
        {
            // Any item with id 0 is skipped, so an item holding that id is never summed here as a
            // child.
            var childItems = context.Items.Values.Where(i => i.ParentId == SummaryItemId && i.Id != 0).ToArray();

            var thisItem = context.Items[SummaryItemId];

            // This overwrites the Total set in ConstructItems, and percentages are not
            // recalculated afterwards, so they still reflect the starting total.
            thisItem.CombineTotals(childItems);
            foreach (var childItem in childItems)
            {
                // A factor of one merges each child's quantities into the root without scaling
                // them.
                thisItem.UnitQuantities.MergeDecimalLookups(childItem.UnitQuantities, decimal.One);
                thisItem.CarbonFactorUsage.MergeDecimalLookups(childItem.CarbonFactorUsage, decimal.One);
            }
        }
    }
}
