/*
 * Keeps only spread calculation results whose hidden-item spread for the Plant resource type
 * equals the request's HiddenItemSpreadPlant value, and leaves the query alone when that value is
 * absent.
 */
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    /// <summary>
    /// Calvetro match on the planting materials spread, so both values must be equal with no
    /// tolerance.
    /// </summary>
    [ApiQueryFilterField("HiddenItemSpreadPlant")]
    public class SpreadResultsHiddenItemSpreadPlantApiQueryFilter
           : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            // An unset value switches the filter off rather than matching items that have no Plant
            // spread.
            if (!requestModel.HiddenItemSpreadPlant.HasValue)
            {
                return toFilter;
            }

            // Items with no spread dictionary or no Plant key are excluded before the indexer
            // runs. With a requested value of 5, only a Plant spread of exactly 5 survives; 4 or 6
            // are both dropped.
            return toFilter.Where(p =>
                          p.HiddenItemSpread != null &&
                          p.HiddenItemSpread.ContainsKey(ResourceType.Plant) &&
                          p.HiddenItemSpread[ResourceType.Plant] == requestModel.HiddenItemSpreadPlant.Value
            );
        }
    }
}
