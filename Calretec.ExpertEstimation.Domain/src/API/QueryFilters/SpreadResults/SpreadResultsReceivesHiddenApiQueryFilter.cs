/*
 * Narrows spread calculation item results to those whose ReceivesHidden flag matches the request,
 * and the attribute tags the class with that field name.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("ReceivesHidden")]
    public class SpreadResultsReceivesHiddenApiQueryFilter :
        ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(
            IQueryable<SpreadCalculationItemResultDto> toFilter,
            SpreadResultsRequestModel requestModel)
        {
            // A null request value turns this filter off, so the query comes back unchanged and
            // every item stays in.
            if (!requestModel.ReceivesHidden.HasValue) return toFilter;

            var filteredResults =
                toFilter.Where(p => p.ReceivesHidden == requestModel.ReceivesHidden);

            return filteredResults;
        }
    }
}
