/*
 * Narrows global defines by testing each Reference with HasThePhrase against the request's
 * Reference; when the request has no Reference, every row is kept.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.GlobalDefines
{
    [ApiQueryFilterField("Reference")]
    public class GlobalDefinesReferenceApiQueryFilter : ApiQueryFilter<GlobalDefineDto, GlobalDefinesRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<GlobalDefineDto> toFilter, GlobalDefinesRequestModel requestModel)
        {
            // Only null counts as absent here; any other value triggers the phrase test.
            if (requestModel.Reference == null)
                return toFilter;
            else
                return toFilter.Where(p => p.Reference.HasThePhrase(requestModel.Reference));
        }
    }
}
