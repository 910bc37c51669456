/*
 * Keeps resources whose sell rate is strictly above SellRateMoreThan. When that bound is absent,
 * the query passes through with no condition added.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Resources {

    [ApiQueryFilterField(nameof(ResourcesRequestModel.SellRateMoreThan))]
    public class ResourcesSellRateMoreThanApiQueryFilter : ApiQueryFilter<ResourceDto, ResourcesRequestModel> {

        /// <summary>
        /// Because the test is strict, a bound of 100 excludes a rate of exactly 100 but keeps a
        /// rate of 101.
        /// </summary>
        protected override IQueryable<object> DoFilter(IQueryable<ResourceDto> toFilter, ResourcesRequestModel requestModel)
            => requestModel.SellRateMoreThan.HasValue == false
                ? toFilter
                : toFilter.Where(p => p.SellRate > requestModel.SellRateMoreThan);
    }
}
