/*
 * Keeps resources whose units per day are strictly below UnitsPerDayLessThan. When that bound has
 * no value, the query is returned with no condition added.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Resources {

    [ApiQueryFilterField(nameof(ResourcesRequestModel.UnitsPerDayLessThan))]
    public class ResourcesUnitsPerDayLessThanApiQueryFilter : ApiQueryFilter<ResourceDto, ResourcesRequestModel> {

        /// <summary>
        /// The test is strict: a bound of 8 keeps a resource with 7 units per day and drops one
        /// with exactly 8.
        /// </summary>
        protected override IQueryable<object> DoFilter(IQueryable<ResourceDto> toFilter, ResourcesRequestModel requestModel)
            => requestModel.UnitsPerDayLessThan.HasValue == false
                ? toFilter
                : toFilter.Where(p => p.UnitsPerDay < requestModel.UnitsPerDayLessThan);
    }
}
