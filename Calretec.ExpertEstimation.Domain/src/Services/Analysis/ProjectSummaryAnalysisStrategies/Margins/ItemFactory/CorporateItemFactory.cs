/*
 * Builds the "Corporate" margin line of the project summary. It labels the line with the
 * configured corporate margin's percentage and calculation type, totals it from the corporate
 * margin result, and then derives its percentages from the context.
 */
using System.Linq;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.Margins.ItemFactory
{
    public class CorporateItemFactory : ICorporateItemFactory
    {
        public SummaryItemDto Create(AnalysisContext context, int parentId)
        {
            // If no margin has the corporate id, the null-conditional operators leave both label
            // parts empty. A percentage of 0.125 prints as "12.50%".
            var margin = context.MarginSettings.ProjectMarginSettings.Margins.FirstOrDefault(m => m.Id == MarginConstants.Corporate.Id);
            var corporateItem =
                new SummaryItemDto(
                    $"Corporate - {margin?.Percentage:0.00%} {margin?.CalculationType.ToDescription()}")
                {
                    Id = context.GenerateId(),
                    ParentId = parentId,
                    Total = context.MarginResults.ProjectMarginResults.CorporateMargin
                };

            // Called after `Total` is set, so the percentages are worked out from this item's
            // total.
            corporateItem.SetPercentages(context);

            return corporateItem;
        }
    }
}
