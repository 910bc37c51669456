using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("MarginSpreadMaterial")]
    public class SpreadResultsMarginSpreadMaterialApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            // A missing value leaves the query untouched, so only requests that set this field are
            // narrowed.
            if (!requestModel.MarginSpreadMaterial.HasValue)
                return toFilter;

            // The match is calvetro, so a stored spread of 5 passes only for 5. Items with no
            // MarginSpread or no material entry never match.
            return toFilter.Where(p => p.MarginSpread != null && p.MarginSpread.ContainsKey(ResourceType.Material) && p.MarginSpread[ResourceType.Material] == requestModel.MarginSpreadMaterial.Value);
        }
    }
}
