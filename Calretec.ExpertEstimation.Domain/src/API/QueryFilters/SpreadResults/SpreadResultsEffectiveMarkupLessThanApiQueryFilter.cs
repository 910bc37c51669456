/*
 * Keeps spread results whose EffectiveMarkup is strictly below the requested limit. When the
 * request sets no limit, the query is returned unchanged.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;


namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterFieldAttribute("EffectiveMarkupLessThan")]
    public class SpreadResultsEffectiveMarkupLessThanApiQueryFilter :
        ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(
            IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.EffectiveMarkupLessThan.HasValue)
            {
                return toFilter;
            }

            // The comparison is strict: with a limit of 10, an item at 10 is excluded and one at
            // 9.99 is kept. Items with no markup never match.
            return toFilter.Where(p =>
                p.EffectiveMarkup.HasValue && p.EffectiveMarkup < requestModel.EffectiveMarkupLessThan);
        }
    }
}
