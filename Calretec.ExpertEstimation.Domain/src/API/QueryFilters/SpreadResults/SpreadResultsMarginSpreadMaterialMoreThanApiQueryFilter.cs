/*
 * Narrows a query of spread-result items to those whose material margin spread is above the
 * request's MarginSpreadMaterialMoreThan bound. When no bound is given, the query is returned
 * unchanged.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("MarginSpreadMaterialMoreThan")]
    public class SpreadResultsMarginSpreadMaterialMoreThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.MarginSpreadMaterialMoreThan.HasValue)
                return toFilter;

            // The comparison is strict, so with a bound of 5 a stored 6 passes and a 5 does not.
            // Items without a MarginSpread or a material entry never match.
            return toFilter.Where(p => p.MarginSpread != null && p.MarginSpread.ContainsKey(ResourceType.Material) && p.MarginSpread[ResourceType.Material] > requestModel.MarginSpreadMaterialMoreThan.Value);
        }
    }
}
