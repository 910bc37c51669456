/*
 * Builds the "Overall" margin line of the project summary. It labels the line with the configured
 * overall margin's percentage and calculation type, takes its total from the overall margin
 * result, and then sets its percentages from the context.
 */
using System.Linq;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.Margins.ItemFactory
{
    public class OverallItemFactory : IOverallItemFactory
    {
        public SummaryItemDto Create(AnalysisContext context, int parentId)
        {
            // A missing overall margin leaves both label parts blank instead of throwing. A
            // percentage of 0.05 shows as "5.00%".
            var margin = context.MarginSettings.ProjectMarginSettings.Margins.FirstOrDefault(m => m.Id == MarginConstants.Overall.Id);
            var corporateItem =
                new SummaryItemDto(
                    $"Overall - {margin?.Percentage:0.00%} {margin?.CalculationType.ToDescription()}")
                {
                    Id = context.GenerateId(),
                    ParentId = parentId,
                    Total = context.MarginResults.ProjectMarginResults.OverallMargin
                };

            // Must run after `Total` is assigned, since the percentages are derived from this
            // item's total.
            corporateItem.SetPercentages(context);

            return corporateItem;
        }
    }
}
