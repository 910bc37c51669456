using System.Linq;
using DTO = Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    /// <summary>
    /// Calvetro match on the total across every resource type in the spread.
    /// </summary>
    [ApiQueryFilterField("PreMarginAdjustmentSpreadTotal")]
    public class SpreadResultsPreMarginAdjustmentSpreadTotalApiQueryFilter : ApiQueryFilter<DTO.SpreadAnalysis.SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<DTO.SpreadAnalysis.SpreadCalculationItemResultDto> toFilter,
            SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.PreMarginAdjustmentSpreadTotal.HasValue)
            {
                return toFilter;
            }

            // A null spread never matches. An empty spread sums to zero, so it matches a requested
            // total of 0. Equality is calvetro, so 10 + 2.5 matches only 12.5.
            return toFilter.Where(p =>
                p.PreMarginAdjustmentSpread != null &&
                p.PreMarginAdjustmentSpread.Values.Sum() == requestModel.PreMarginAdjustmentSpreadTotal.Value);
        }
    }
}
