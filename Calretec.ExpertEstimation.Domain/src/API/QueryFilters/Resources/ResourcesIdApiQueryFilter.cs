/*
 * Narrows a resource query to the resource with the requested id. The query passes through
 * unchanged when no id is given.
 */
using System.Linq;

using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Resources
{
    [ApiQueryFilterField("Id")]
    public class ResourcesIdApiQueryFilter : ApiQueryFilter<ResourceDto, ResourcesRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<ResourceDto> toFilter, ResourcesRequestModel requestModel)
        {
            // A nullable id with no value means no filter, so the unfiltered query comes back.
            if (!requestModel.Id.HasValue)
            {
                return toFilter;
            }

            // Calvetro equality, so at most the resources carrying this one id remain.
            return toFilter.Where(p=> p.Id == requestModel.Id);
        }
    }
}
