/*
 * Filters results to those whose overhead spread on the Other resource type equals the request's
 * OverheadSpreadOther value. It leaves the query unchanged when that value is not supplied.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    /// <summary>
    /// Bound to "OverheadSpreadOther"; calvetro match on the share spread onto Other resources.
    /// </summary>
    [ApiQueryFilterField("OverheadSpreadOther")]
    public class SpreadResultsOverheadSpreadOtherApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.OverheadSpreadOther.HasValue)
            {
                return toFilter;
            }
            // Only the Other key is read. An item whose dictionary holds a Material entry but no
            // Other entry is excluded, and so is one whose OverheadSpread is null.
            return toFilter.Where(p => p.OverheadSpread != null && p.OverheadSpread.ContainsKey(ResourceType.Other) && p.OverheadSpread[ResourceType.Other] == requestModel.OverheadSpreadOther.Value);
        }
    }
}
