/*
 * Keeps only resources whose rate was last changed strictly after the requested moment. Resources
 * whose rate never changed are excluded, and a missing request value leaves the query unchanged.
 */
using System;
using System.Linq;

using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Resources
{
    [ApiQueryFilterField("RateLastChangedAfter")]
    public class ResourcesRateLastChangedAfterApiQueryFilter : ApiQueryFilter<ResourceDto, ResourcesRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<ResourceDto> toFilter, ResourcesRequestModel requestModel)
        {
            if (!requestModel.RateLastChangedAfter.HasValue)
            {
                return toFilter;
            }

            // DateTimeOffset.DateTime is the stored clock time without its offset, so 10:00 +02:00
            // is compared as 10:00. With a request value of 09:00, that resource stays.
            return toFilter.Where(p => p.ResourceResult.RateLastChanged.HasValue && (p.ResourceResult.RateLastChanged.Value.DateTime > requestModel.RateLastChangedAfter.Value));
        }
    }
}
