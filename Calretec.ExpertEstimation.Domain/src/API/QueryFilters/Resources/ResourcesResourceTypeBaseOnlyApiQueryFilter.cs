/*
 * Removes group resources from a resource query when the request asks for base resources only.
 * With BaseResourcesOnly false, the query is returned unchanged and group rows stay in.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Resources {

    /// <summary>
    /// The field name is a literal string here, not a nameof of a request property, so renaming a
    /// property will not update it.
    /// </summary>
    [ApiQueryFilterField("ResourceTypeBaseOnly")]
    public class ResourcesResourceTypeBaseOnlyApiQueryFilter : ApiQueryFilter<ResourceDto, ResourcesRequestModel> {

        protected override IQueryable<object> DoFilter(IQueryable<ResourceDto> toFilter, ResourcesRequestModel requestModel)
            => requestModel.BaseResourcesOnly == false
                ? toFilter
                : toFilter.Where(p => p.ResourceType != ResourceType.Group);
    }
}
