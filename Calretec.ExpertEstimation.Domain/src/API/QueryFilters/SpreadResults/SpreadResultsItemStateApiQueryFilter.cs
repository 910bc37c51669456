/*
 * Keeps spread result rows whose item state, rendered as text, passes HasThePhrase against the
 * requested state string; a null request leaves the rows as they are.
 */
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterFieldAttribute("ItemState")]
    public class SpreadResultsItemStateApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<dynamic> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (requestModel.ItemState is null) return toFilter;

            // ItemState is converted with ToString first, so the request's text is compared
            // against that string form, not the raw value.
            return toFilter.Where(p => p.ItemState.ToString().HasThePhrase(requestModel.ItemState));
        }
    }
}
