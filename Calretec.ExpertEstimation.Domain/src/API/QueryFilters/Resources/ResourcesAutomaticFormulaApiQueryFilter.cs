/*
 * Narrows a query of resource records to those whose AutomaticFormula passes the HasThePhrase
 * check against the AutomaticFormula text sent in the request.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Project;
using Calretec.ExpertEstimation.WebServices.Resource;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Resources
{
    [ApiQueryFilterField("AutomaticFormula")]
    public class ResourcesAutomaticFormulaApiQueryFilter : ApiQueryFilter<ResourceDto, ResourcesRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<ResourceDto> toFilter, ResourcesRequestModel requestModel)
        {
            // A null request value means no filter on this field, so the query passes through
            // unchanged and HasThePhrase is never reached.
            if (requestModel.AutomaticFormula == null)
                return toFilter;

            // Each record's AutomaticFormula is the receiver of HasThePhrase, and the request text
            // is its argument.
            return toFilter.Where(p => p.AutomaticFormula.HasThePhrase(requestModel.AutomaticFormula));
        }
    }
}
