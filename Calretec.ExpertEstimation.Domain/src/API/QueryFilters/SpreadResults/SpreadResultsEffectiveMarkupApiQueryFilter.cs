/*
 * Keeps only spread results whose EffectiveMarkup equals the requested value. When the request
 * gives no EffectiveMarkup, the query is returned unchanged.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;


namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterFieldAttribute("EffectiveMarkup")]
    public class SpreadResultsEffectiveMarkupApiQueryFilter :
        ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(
            IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.EffectiveMarkup.HasValue)
            {
                return toFilter;
            }

            // Items with no EffectiveMarkup are dropped by the HasValue check before comparing.
            // For example, a request for 12.5 keeps only items whose markup is exactly 12.5.
            return toFilter.Where(p =>
                p.EffectiveMarkup.HasValue && p.EffectiveMarkup == requestModel.EffectiveMarkup);
        }
    }
}
