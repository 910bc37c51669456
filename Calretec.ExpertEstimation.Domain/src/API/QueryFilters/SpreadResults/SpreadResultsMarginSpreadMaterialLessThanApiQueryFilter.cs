/*
 * Narrows a query of spread-result items to those whose material margin spread is below the
 * request's MarginSpreadMaterialLessThan bound. When no bound is given, the query is returned
 * unchanged.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("MarginSpreadMaterialLessThan")]
    public class SpreadResultsMarginSpreadMaterialLessThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.MarginSpreadMaterialLessThan.HasValue)
                return toFilter;

            // The comparison is strict, so with a bound of 5 a stored 4 passes and a 5 does not.
            // The null and key checks come before the indexer, so it reads only a present key.
            return toFilter.Where(p => p.MarginSpread != null && p.MarginSpread.ContainsKey(ResourceType.Material) && p.MarginSpread[ResourceType.Material] < requestModel.MarginSpreadMaterialLessThan.Value);
        }
    }
}
