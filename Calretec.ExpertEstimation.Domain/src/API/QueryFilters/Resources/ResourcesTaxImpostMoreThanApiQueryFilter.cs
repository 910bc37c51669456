/*
 * Keeps resources whose tax impost is strictly above TaxImpostMoreThan. When that bound is absent,
 * the query passes through unchanged.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Resources {

    [ApiQueryFilterField(nameof(ResourcesRequestModel.TaxImpostMoreThan))]
    public class ResourcesTaxImpostMoreThanApiQueryFilter : ApiQueryFilter<ResourceDto, ResourcesRequestModel> {

        /// <summary>
        /// The test is strict: a bound of 10 drops a tax impost of exactly 10 and keeps one of 11.
        /// </summary>
        protected override IQueryable<object> DoFilter(IQueryable<ResourceDto> toFilter, ResourcesRequestModel requestModel)
            => requestModel.TaxImpostMoreThan.HasValue == false
                ? toFilter
                : toFilter.Where(p => p.TaxImpost > requestModel.TaxImpostMoreThan);
    }
}
