/*
 * Keeps resources whose sell rate is strictly below SellRateLessThan. When that bound has no
 * value, the query is left without any added condition.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Resources {

    [ApiQueryFilterField(nameof(ResourcesRequestModel.SellRateLessThan))]
    public class ResourcesSellRateLessThanApiQueryFilter : ApiQueryFilter<ResourceDto, ResourcesRequestModel> {

        /// <summary>
        /// The test is strict: with a bound of 50, a rate of 49 is kept and a rate of exactly 50 is
        /// dropped.
        /// </summary>
        protected override IQueryable<object> DoFilter(IQueryable<ResourceDto> toFilter, ResourcesRequestModel requestModel)
            => requestModel.SellRateLessThan.HasValue == false
                ? toFilter
                : toFilter.Where(p => p.SellRate < requestModel.SellRateLessThan);
    }
}
