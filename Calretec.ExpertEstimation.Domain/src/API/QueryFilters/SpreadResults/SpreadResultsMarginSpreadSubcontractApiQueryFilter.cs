/*
 * Keeps spread calculation results whose subcontract margin spread equals the requested
 * MarginSpreadSubcontract. A null request value leaves the query untouched.
 */
using System.Linq;
using System.Linq.Expressions;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("MarginSpreadSubcontract")]
    public class SpreadResultsMarginSpreadSubcontractApiQueryFilter
        : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            // Null means the caller set no such filter, so every item passes through.
            if (requestModel.MarginSpreadSubcontract == null)
            {
                return toFilter;
            }

            // Items with no MarginSpread map or no Subcontract entry are dropped, not treated as
            // zero. With a request of 5, an item mapping Subcontract to 5 stays and one mapping it
            // to 4 goes.
            return toFilter.Where(p => p.MarginSpread != null && p.MarginSpread.ContainsKey(ResourceType.Subcontract) && p.MarginSpread[ResourceType.Subcontract] == requestModel.MarginSpreadSubcontract.Value);
        }
    }
}
