/*
 * Keeps only spread results whose material spread after margin adjustment is above the request's
 * limit, and passes the query through as it is when that limit is absent.
 */
namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    using Calretec.ExpertEstimation.APIv2Models.RequestModels;
    using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
    using Calretec.ExpertEstimation.Enums;
    using System.Linq;

    [ApiQueryFilterField("PostMarginAdjustmentSpreadMaterialMoreThan")]
    public class SpreadResultsPostMarginAdjustmentSpreadMaterialMoreThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        #region Methods

        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.PostMarginAdjustmentSpreadMaterialMoreThan.HasValue)
            {
                return toFilter;
            }
            else
            {
                // A missing spread dictionary or material entry drops the result before the
                // indexer runs. The test is strictly greater than, so with a limit of 3, a stored
                // 3 is excluded and a stored 3.5 is kept.
                return toFilter.Where(p => p.PostMarginAdjustmentSpread != null && p.PostMarginAdjustmentSpread.ContainsKey(ResourceType.Material) == true && p.PostMarginAdjustmentSpread[ResourceType.Material] > requestModel.PostMarginAdjustmentSpreadMaterialMoreThan.Value);
            }
        }

        #endregion Methods
    }
}
