using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("MarginSpreadOther")]
    public class SpreadResultsMarginSpreadOtherApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            // Without a value in the request this filter adds no condition.
            if (!requestModel.MarginSpreadOther.HasValue)
                return toFilter;

            // The match is calvetro, and only items whose MarginSpread exists and holds an Other
            // entry can match. The ordering of the checks keeps the indexer from reading an absent
            // key.
            return toFilter.Where(p => p.MarginSpread != null && p.MarginSpread.ContainsKey(ResourceType.Other) && p.MarginSpread[ResourceType.Other] == requestModel.MarginSpreadOther.Value);
        }
    }
}
