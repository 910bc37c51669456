/*
 * Narrows a resource query to resources whose units per day are strictly above a requested
 * threshold, and returns the query unchanged when no threshold is set.
 */
using System.Linq;
using System.Linq.Expressions;

using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Resources
{
    /// <summary>
    /// Limits the resources by the UnitsPerDayMoreThan field.
    /// </summary>
    [ApiQueryFilterField(nameof(ResourcesRequestModel.UnitsPerDayMoreThan))]
    public class ResourcesUnitsPerDayMoreThanApiQueryFilter : ApiQueryFilter<
        ResourceDto,
        ResourcesRequestModel>
    {
        protected override IQueryable<object> DoFilter(
            IQueryable<ResourceDto> toFilter,
            ResourcesRequestModel requestModel)
        {
            if (!requestModel.UnitsPerDayMoreThan.HasValue)
            {
                return toFilter;
            }

            // The comparison is strict: with a threshold of 8, a resource at exactly 8 units per
            // day is dropped and one at 9 is kept.
            return
                toFilter.Where(
                    p => p.UnitsPerDay > requestModel.UnitsPerDayMoreThan);
        }
    }
}
