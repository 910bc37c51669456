/*
 * Narrows a query of spread results to those whose post-margin-adjustment labour spread is below
 * the request's limit, and returns the query unchanged when no limit is set.
 */
namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    using Calretec.ExpertEstimation.APIv2Models.RequestModels;
    using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
    using Calretec.ExpertEstimation.Enums;
    using System.Linq;

    [ApiQueryFilterField("PostMarginAdjustmentSpreadLabourLessThan")]
    public class SpreadResultsPostMarginAdjustmentSpreadLabourLessThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        #region Methods

        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.PostMarginAdjustmentSpreadLabourLessThan.HasValue)
            {
                return toFilter;
            }
            else
            {
                // Short-circuiting reaches the indexer only when the dictionary and its labour
                // entry both exist, so results lacking either are dropped. The bound is strict:
                // with a limit of 5, a stored 5 is excluded and a stored 4.9 is kept.
                return toFilter.Where(p => p.PostMarginAdjustmentSpread != null && p.PostMarginAdjustmentSpread.ContainsKey(ResourceType.Labour) == true && p.PostMarginAdjustmentSpread[ResourceType.Labour] < requestModel.PostMarginAdjustmentSpreadLabourLessThan.Value);
            }
        }

        #endregion Methods
    }
}
