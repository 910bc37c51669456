/*
 * Filters resources by state. A null State leaves the query alone; otherwise each row's state is
 * turned into text with ToString and matched against the request through HasThePhrase.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Resources {

    [ApiQueryFilterField(nameof(ResourcesRequestModel.State))]
    public class ResourcesStateApiQueryFilter : ApiQueryFilter<ResourceDto, ResourcesRequestModel> {

        /// <summary>
        /// Only null skips the filter, so an empty string in the request still reaches HasThePhrase
        /// for every row.
        /// </summary>
        protected override IQueryable<object> DoFilter(IQueryable<ResourceDto> toFilter, ResourcesRequestModel requestModel)
            => requestModel.State == null
                ? toFilter
                : toFilter.Where(p => p.State.ToString().HasThePhrase(requestModel.State));
    }
}
