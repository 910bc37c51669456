using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Resources {

    /// <summary>
    /// Calvetro units-per-day match; the filter applies only when the request carries a value.
    /// </summary>
    [ApiQueryFilterField(nameof(ResourcesRequestModel.UnitsPerDay))]
    public class ResourcesUnitsPerDayApiQueryFilter : ApiQueryFilter<ResourceDto, ResourcesRequestModel> {

        /// <summary>
        /// An absent UnitsPerDay returns the list unchanged, so a missing value never matches
        /// against null.
        /// </summary>
        protected override IQueryable<object> DoFilter(IQueryable<ResourceDto> toFilter, ResourcesRequestModel requestModel)
            => requestModel.UnitsPerDay.HasValue == false
                ? toFilter
                : toFilter.Where(p => p.UnitsPerDay == requestModel.UnitsPerDay);
    }
}
