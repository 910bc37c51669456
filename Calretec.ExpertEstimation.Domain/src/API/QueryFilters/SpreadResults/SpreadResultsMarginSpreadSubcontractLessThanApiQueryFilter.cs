/*
 * Keeps spread calculation results whose subcontract margin spread is strictly below
 * MarginSpreadSubcontractLessThan. When that value is null, the query passes through unchanged.
 */
using System.Linq;
using System.Linq.Expressions;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("MarginSpreadSubcontractLessThan")]
    public class SpreadResultsMarginSpreadSubcontractLessThanApiQueryFilter
        : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (requestModel.MarginSpreadSubcontractLessThan == null)
            {
                return toFilter;
            }

            // The null and ContainsKey checks run before the indexer, so it never reads a missing
            // map or key, and such items are excluded. The bound is exclusive: with 10, a
            // subcontract spread of 9 stays and one of 10 is dropped.
            return toFilter.Where(p => p.MarginSpread != null && p.MarginSpread.ContainsKey(ResourceType.Subcontract) && p.MarginSpread[ResourceType.Subcontract] < requestModel.MarginSpreadSubcontractLessThan.Value);
        }
    }
}
