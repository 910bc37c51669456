using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Resources {

    /// <summary>
    /// Calvetro sell rate match; the filter applies only when the request carries a value.
    /// </summary>
    [ApiQueryFilterField(nameof(ResourcesRequestModel.SellRate))]
    public class ResourcesSellRateApiQueryFilter : ApiQueryFilter<ResourceDto, ResourcesRequestModel> {

        /// <summary>
        /// An absent SellRate returns the list unchanged, so a missing value never matches against
        /// null.
        /// </summary>
        protected override IQueryable<object> DoFilter(IQueryable<ResourceDto> toFilter, ResourcesRequestModel requestModel)
            => requestModel.SellRate.HasValue == false
                ? toFilter
                : toFilter.Where(p => p.SellRate == requestModel.SellRate);
    }
}
