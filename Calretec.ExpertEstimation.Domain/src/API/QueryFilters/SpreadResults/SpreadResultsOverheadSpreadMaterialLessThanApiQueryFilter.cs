/*
 * Keeps only results whose Material overhead spread is strictly below the request's
 * OverheadSpreadMaterialLessThan value. When that bound is unset, the query passes through as is.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("OverheadSpreadMaterialLessThan")]
    public class SpreadResultsOverheadSpreadMaterialLessThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.OverheadSpreadMaterialLessThan.HasValue)
            {
                return toFilter;
            }
            // The comparison is strict. With a bound of 5, an item at 3 stays, but an item at
            // exactly 5 is dropped. An item with a null spread or no Material entry is also
            // dropped.
            return toFilter.Where(p => p.OverheadSpread != null && p.OverheadSpread.ContainsKey(ResourceType.Material) && p.OverheadSpread[ResourceType.Material] < requestModel.OverheadSpreadMaterialLessThan.Value);
        }
    }
}
