/*
 * Builds one overhead specific margin row under the given parent, its total read from the project
 * margin results already in the analysis context.
 */
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.Margins.ItemFactory
{
    public class OverheadSpecificMarginItemFactory : IOverheadSpecificMarginItemFactory
    {
        /// <summary>
        /// The total of the specific margins set on overhead cost schedule items.
        /// </summary>
        public SummaryItemDto Create(AnalysisContext context, int parentId)
        {
            // The id is drawn from the context's generator rather than passed in by the caller.
            var item =
                new SummaryItemDto("Overhead Specific Margin")
                {
                    Id = context.GenerateId(),
                    ParentId = parentId,
                    Total = context.MarginResults.ProjectMarginResults.OverheadSpecificMargin
                };

            // Runs after the initializer, so Total is set before the percentages.
            item.SetPercentages(context);

            return item;
        }
    }
}
