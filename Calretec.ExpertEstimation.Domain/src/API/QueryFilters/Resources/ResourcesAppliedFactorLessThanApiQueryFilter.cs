/*
 * Narrows a query of resource records to those whose applied factor is strictly below the
 * request's AppliedFactorLessThan bound, and returns the query as given when no bound was
 * supplied.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.WebServices.Resource;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Resources
{
    [ApiQueryFilterField("AppliedFactorLessThan")]
    public class ResourcesAppliedFactorLessThanApiQueryFilter : ApiQueryFilter<ResourceDto, ResourcesRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<ResourceDto> toFilter, ResourcesRequestModel requestModel)
        {
            if (!requestModel.AppliedFactorLessThan.HasValue)
                return toFilter;

            // The comparison is strict, so a bound of 1.5 keeps a factor of 1.2 but drops one of
            // exactly 1.5.
            return toFilter.Where(p => p.AppliedFactor < requestModel.AppliedFactorLessThan);
        }
    }
}
