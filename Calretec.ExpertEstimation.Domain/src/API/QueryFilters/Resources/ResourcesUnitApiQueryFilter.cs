/*
 * Filters resources by unit. A null Unit leaves the query unchanged; otherwise each row's unit is
 * matched against the request value through HasThePhrase.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Resources {

    [ApiQueryFilterField(nameof(ResourcesRequestModel.Unit))]
    public class ResourcesUnitApiQueryFilter : ApiQueryFilter<ResourceDto, ResourcesRequestModel> {

        /// <summary>
        /// Unit is passed to HasThePhrase directly, with no ToString step as in the state and type
        /// filters.
        /// </summary>
        protected override IQueryable<object> DoFilter(IQueryable<ResourceDto> toFilter, ResourcesRequestModel requestModel)
            => requestModel.Unit == null
                ? toFilter
                : toFilter.Where(p => p.Unit.HasThePhrase(requestModel.Unit));
    }
}
