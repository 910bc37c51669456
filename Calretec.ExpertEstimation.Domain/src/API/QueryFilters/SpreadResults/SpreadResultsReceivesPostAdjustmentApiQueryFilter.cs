/*
 * Restricts spread calculation item results to those whose ReceivesPostAdjustment flag equals the
 * request's value, and passes the query through unchanged when the request value is null.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("ReceivesPostAdjustment")]
    public class SpreadResultsReceivesPostAdjustmentApiQueryFilter :
        ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(
            IQueryable<SpreadCalculationItemResultDto> toFilter,
            SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.ReceivesPostAdjustment.HasValue) return toFilter;

            // The query is returned as IQueryable<object>, so any later query steps see the items
            // typed as object.
            var filteredResults =
                toFilter.Where(p => p.ReceivesPostAdjustment == requestModel.ReceivesPostAdjustment);

            return filteredResults;
        }
    }
}
