/*
 * Keeps only the spread calculation item results whose ReceivesMargin flag equals the request's
 * value; when the request leaves it null, nothing is filtered.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("ReceivesMargin")]
    public class SpreadResultsReceivesMarginApiQueryFilter :
        ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(
            IQueryable<SpreadCalculationItemResultDto> toFilter,
            SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.ReceivesMargin.HasValue) return toFilter;

            // Where only adds a condition to the query; nothing runs until the caller enumerates
            // the returned query.
            var filteredResults =
                toFilter.Where(p => p.ReceivesMargin == requestModel.ReceivesMargin);
            
            return filteredResults;
        }
    }
}
