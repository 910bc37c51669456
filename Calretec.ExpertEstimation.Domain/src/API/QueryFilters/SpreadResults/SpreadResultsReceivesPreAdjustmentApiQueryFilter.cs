/*
 * Restricts spread calculation item results by the ReceivesPreAdjustment flag, matching it against
 * the request's value and leaving the query as is when no value is set.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("ReceivesPreAdjustment")]
    public class SpreadResultsReceivesPreAdjustmentApiQueryFilter :
        ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(
            IQueryable<SpreadCalculationItemResultDto> toFilter,
            SpreadResultsRequestModel requestModel)
        {
            // HasValue is checked first, so the comparison below only runs with a concrete request
            // value.
            if (!requestModel.ReceivesPreAdjustment.HasValue) return toFilter;

            var filteredResults =
                toFilter.Where(p => p.ReceivesPreAdjustment == requestModel.ReceivesPreAdjustment);

            return filteredResults;
        }
    }
}
