/*
 * Keeps only resources whose rate adjustment is strictly above the requested bound. The query is
 * returned unchanged when no bound is given.
 */
using System.Linq;

using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Resources
{
    [ApiQueryFilterField("RateAdjustmentMoreThan")]
    public class ResourcesRateAdjustmentMoreThanApiQueryFilter : ApiQueryFilter<ResourceDto, ResourcesRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<ResourceDto> toFilter, ResourcesRequestModel requestModel)
        {
            if (!requestModel.RateAdjustmentMoreThan.HasValue)
            {
                return toFilter;
            }

            // The comparison is strict: with a bound of 0.8, a resource at 0.9 stays and one at
            // exactly 0.8 is dropped.
            return toFilter.Where(p => (decimal?)p.RateAdjustment > requestModel.RateAdjustmentMoreThan);
        }
    }
}
