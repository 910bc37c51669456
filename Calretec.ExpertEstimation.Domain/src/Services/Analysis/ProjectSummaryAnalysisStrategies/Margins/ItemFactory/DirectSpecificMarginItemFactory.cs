/*
 * Builds one summary row under the given parent, its total read from the project margin results
 * already held in the analysis context.
 */
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.Margins.ItemFactory
{
    public class DirectSpecificMarginItemFactory : IDirectSpecificMarginItemFactory
    {
        /// <summary>
        /// The total of the specific margins set on direct cost schedule items.
        /// </summary>
        public SummaryItemDto Create(AnalysisContext context, int parentId)
        {
            var item =
                new SummaryItemDto("Direct Specific Margin")
                {
                    Id = context.GenerateId(),
                    ParentId = parentId,
                    Total = context.MarginResults.ProjectMarginResults.DirectSpecificMargin
                };

            // Runs after the initializer, so Total already holds the margin when percentages are
            // set.
            item.SetPercentages(context);

            return item;
        }
    }
}
