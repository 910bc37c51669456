/*
 * Narrows a resource query to resources whose source project's name satisfies HasThePhrase for the
 * requested text. A null request value leaves the query unchanged.
 */
using System.Linq;

using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Resources
{
    [ApiQueryFilterField("ProjectSource")]
    public class ResourcesProjectSourceApiQueryFilter : ApiQueryFilter<ResourceDto, ResourcesRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<ResourceDto> toFilter, ResourcesRequestModel requestModel)
        {
            if (requestModel.ProjectSource == null)
            {
                return toFilter;
            }

            // The ProjectSource null check comes first so ProjectName is never read from a missing
            // source; resources without a source project are always dropped once this filter
            // applies.
            return toFilter.Where(p => p.ProjectSource != null && p.ProjectSource.ProjectName.HasThePhrase(requestModel.ProjectSource));
        }
    }
}
