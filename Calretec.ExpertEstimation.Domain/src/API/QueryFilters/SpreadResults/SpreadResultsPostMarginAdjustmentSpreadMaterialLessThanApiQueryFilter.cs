/*
 * Keeps only spread results whose material spread after margin adjustment is below the request's
 * limit, and passes the query through as it is when that limit is absent.
 */
namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    using Calretec.ExpertEstimation.APIv2Models.RequestModels;
    using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
    using Calretec.ExpertEstimation.Enums;
    using System.Linq;

    [ApiQueryFilterField("PostMarginAdjustmentSpreadMaterialLessThan")]
    public class SpreadResultsPostMarginAdjustmentSpreadMaterialLessThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        #region Methods

        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.PostMarginAdjustmentSpreadMaterialLessThan.HasValue)
            {
                return toFilter;
            }
            else
            {
                // Results with a null spread dictionary or no material entry fail the earlier
                // checks and are dropped, and the indexer is not reached for them. The test is
                // strictly less than, so with a limit of 3, a stored 3 is excluded and a stored
                // 2.5 is kept.
                return toFilter.Where(p => p.PostMarginAdjustmentSpread != null && p.PostMarginAdjustmentSpread.ContainsKey(ResourceType.Material) == true && p.PostMarginAdjustmentSpread[ResourceType.Material] < requestModel.PostMarginAdjustmentSpreadMaterialLessThan.Value);
            }
        }

        #endregion Methods
    }
}
