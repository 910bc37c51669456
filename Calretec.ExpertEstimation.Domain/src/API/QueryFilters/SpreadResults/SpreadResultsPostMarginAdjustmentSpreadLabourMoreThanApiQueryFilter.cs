/*
 * Narrows a query of spread results to those whose post-margin-adjustment labour spread is above
 * the request's limit, and returns the query unchanged when no limit is set.
 */
namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    using Calretec.ExpertEstimation.APIv2Models.RequestModels;
    using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
    using Calretec.ExpertEstimation.Enums;
    using System.Linq;

    [ApiQueryFilterField("PostMarginAdjustmentSpreadLabourMoreThan")]
    public class SpreadResultsPostMarginAdjustmentSpreadLabourMoreThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        #region Methods

        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.PostMarginAdjustmentSpreadLabourMoreThan.HasValue)
            {
                return toFilter;
            }
            else
            {
                // The null and key checks run before the indexer, so results with no spread
                // dictionary or no labour entry are dropped rather than failing. The comparison is
                // strict: with a limit of 5, a stored 5 is excluded and a stored 5.1 is kept.
                return toFilter.Where(p => p.PostMarginAdjustmentSpread != null && p.PostMarginAdjustmentSpread.ContainsKey(ResourceType.Labour) == true && p.PostMarginAdjustmentSpread[ResourceType.Labour] > requestModel.PostMarginAdjustmentSpreadLabourMoreThan.Value);
            }
        }

        #endregion Methods
    }
}
