/*
 * Keeps only resources whose base rate exactly equals the request's BaseRate, or returns the query
 * as given when BaseRate has no value.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.WebServices.Resource;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Resources
{
    [ApiQueryFilterField("BaseRate")]
    public class ResourcesBaseRateApiQueryFilter : ApiQueryFilter<ResourceDto, ResourcesRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<ResourceDto> toFilter, ResourcesRequestModel requestModel)
        {
            if (!requestModel.BaseRate.HasValue)
                return toFilter;

            // This is an exact equality test, unlike the LessThan and MoreThan filters, so a
            // BaseRate of 40 keeps 40 but not 40.5.
            return toFilter.Where(p => p.BaseRate == requestModel.BaseRate);
        }
    }
}
