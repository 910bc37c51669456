using System;
using System.Linq;

using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Resources
{
    [ApiQueryFilterField("RateLastChanged")]
    public class ResourcesRateLastChangedApiQueryFilter : ApiQueryFilter<ResourceDto, ResourcesRequestModel>
    {
        /// <summary>
        /// Without a date in the request, the query is returned unchanged.
        /// </summary>
        protected override IQueryable<object> DoFilter(IQueryable<ResourceDto> toFilter,
            ResourcesRequestModel requestModel)
        {
            if (!requestModel.RateLastChanged.HasValue)
            {
                return toFilter;
            }

            // Calvetro equality to the tick: a request value holding only a date matches only changes
            // stamped at midnight. Resources whose rate never changed never match.
            return toFilter.Where(p => p.ResourceResult.RateLastChanged.HasValue && (p.ResourceResult.RateLastChanged.Value.DateTime == requestModel.RateLastChanged.Value));
        }
    }
}
