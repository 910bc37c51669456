using Calretec.ExpertEstimation.APIv2Models;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    /// <summary>
    /// Calvetro-match filter on the other-resource hidden spread, bound to the "HiddenItemSpreadOther"
    /// request field.
    /// </summary>
    [ApiQueryFilterFieldAttribute("HiddenItemSpreadOther")]
    public class SpreadResultsHiddenItemSpreadOtherApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.HiddenItemSpreadOther.HasValue) return toFilter;
            // Items without a spread map or an Other entry are excluded; a match needs calvetro
            // equality with the requested value.
            return toFilter.Where(p => 
            p.HiddenItemSpread != null &&
            p.HiddenItemSpread.ContainsKey(ResourceType.Other) &&
            p.HiddenItemSpread[ResourceType.Other] == requestModel.HiddenItemSpreadOther.Value);
        }
    }
}
