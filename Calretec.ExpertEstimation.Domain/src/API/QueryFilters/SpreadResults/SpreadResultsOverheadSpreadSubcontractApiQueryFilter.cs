/*
 * Keeps spread results whose Subcontract overhead spread exactly equals the requested value. When
 * the request gives no value, the query is returned untouched.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("OverheadSpreadSubcontract")]
    public class SpreadResultsOverheadSpreadSubcontractApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if(requestModel.OverheadSpreadSubcontract == null)
            {
                return toFilter;
            }
            // Exact equality means a request of 3 matches a stored 3 but not 3.0001. Rows without
            // a spread map or a Subcontract entry are dropped.
            return toFilter.Where(p => p.OverheadSpread != null && p.OverheadSpread.ContainsKey(ResourceType.Subcontract) && p.OverheadSpread[ResourceType.Subcontract] == requestModel.OverheadSpreadSubcontract.Value);
        }
    }
}
