/*
 * Filters spread calculation item results on the ReceivesOverhead flag, keeping items whose flag
 * equals the request's value and skipping the filter when none is given.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("ReceivesOverhead")]
    public class SpreadResultsReceivesOverheadApiQueryFilter :
        ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(
            IQueryable<SpreadCalculationItemResultDto> toFilter,
            SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.ReceivesOverhead.HasValue) return toFilter;

            // Example: a request with ReceivesOverhead set to false keeps only the items whose
            // flag is false.
            var filteredResults =
                toFilter.Where(p => p.ReceivesOverhead == requestModel.ReceivesOverhead);

            return filteredResults;
        }
    }
}
