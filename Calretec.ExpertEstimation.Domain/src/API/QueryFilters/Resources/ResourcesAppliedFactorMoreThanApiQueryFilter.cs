/*
 * Narrows a query of resource records to those whose applied factor is strictly above the
 * request's AppliedFactorMoreThan bound, and returns the query as given when no bound was
 * supplied.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.WebServices.Resource;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Resources
{
    [ApiQueryFilterField("AppliedFactorMoreThan")]
    public class ResourcesAppliedFactorMoreThanApiQueryFilter : ApiQueryFilter<ResourceDto, ResourcesRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<ResourceDto> toFilter, ResourcesRequestModel requestModel)
        {
            if (!requestModel.AppliedFactorMoreThan.HasValue)
                return toFilter;

            // The comparison is strict, so a bound of 2 keeps a factor of 2.5 but drops one of
            // exactly 2.
            return toFilter.Where(p => p.AppliedFactor > requestModel.AppliedFactorMoreThan);
        }
    }
}
