/*
 * Keeps spread calculation results whose margin spreads, summed over all entries of the
 * MarginSpread map, lie strictly above MarginSpreadTotalMoreThan. A null request value skips
 * filtering.
 */
using System.Linq;
using System.Linq.Expressions;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("MarginSpreadTotalMoreThan")]
    public class SpreadResultsMarginSpreadTotalMoreThanApiQueryFilter
        : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (requestModel.MarginSpreadTotalMoreThan == null)
                return toFilter;

            // Only the map itself must be non-null; any mix of keys is summed. With a bound of 8,
            // entries 5 and 4 (sum 9) stay, while 5 and 3 (sum 8) are dropped.
            return toFilter.Where(p => p.MarginSpread != null && p.MarginSpread.Values.Sum() > requestModel.MarginSpreadTotalMoreThan.Value);
        }
    }
}
