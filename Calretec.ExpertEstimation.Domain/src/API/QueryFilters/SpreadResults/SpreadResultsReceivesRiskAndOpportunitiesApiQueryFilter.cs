/*
 * Keeps spread calculation item results whose ReceivesRiskAndOpportunities flag equals the
 * request's value; a null request value leaves the query untouched, and the attribute tags the
 * class with the matching field name.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("ReceivesRiskAndOpportunities")]
    public class SpreadResultsReceivesRiskAndOpportunitiesApiQueryFilter :
        ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(
            IQueryable<SpreadCalculationItemResultDto> toFilter,
            SpreadResultsRequestModel requestModel)
        {
            // Returning early keeps a missing request value from adding any condition to the
            // query.
            if (!requestModel.ReceivesRiskAndOpportunities.HasValue) return toFilter;

            var filteredResults =
                toFilter.Where(p => p.ReceivesRiskAndOpportunities == requestModel.ReceivesRiskAndOpportunities);

            return filteredResults;
        }
    }
}
