/*
 * Narrows a query of resource records to those whose base rate is strictly above the request's
 * BaseRateMoreThan bound, and passes the query through when no bound was supplied.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.WebServices.Resource;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Resources
{
    [ApiQueryFilterField("BaseRateMoreThan")]
    public class ResourcesBaseRateMoreThanApiQueryFilter : ApiQueryFilter<ResourceDto, ResourcesRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<ResourceDto> toFilter, ResourcesRequestModel requestModel)
        {
            if (!requestModel.BaseRateMoreThan.HasValue)
                return toFilter;

            // The comparison is strict, so a bound of 50 keeps a rate of 51 but drops one of
            // exactly 50.
            return toFilter.Where(p => p.BaseRate > requestModel.BaseRateMoreThan);
        }
    }
}
