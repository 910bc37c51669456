/*
 * Narrows a resource query to resources whose folder path satisfies HasThePhrase for the requested
 * folder text. When no folder is requested, the query passes through unchanged.
 */
using System.Linq;

using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Resources
{
    [ApiQueryFilterField("Folder")]
    public class ResourcesFolderApiQueryFilter : ApiQueryFilter<ResourceDto, ResourcesRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<ResourceDto> toFilter, ResourcesRequestModel requestModel)
        {
            if (requestModel.Folder == null)
            {
                return toFilter;
            }

            // The match is made against the folder path string through HasThePhrase, not against a
            // folder id.
            return toFilter.Where(p => p.ResourceFolderPath.HasThePhrase(requestModel.Folder));
        }
    }
}
