/*
 * Narrows global defines to those whose Name satisfies HasThePhrase with the request's Name, and
 * passes the query through when no Name is given.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.GlobalDefines
{
    [ApiQueryFilterField("Name")]
    public class GlobalDefinesNameApiQueryFilter : ApiQueryFilter<GlobalDefineDto, GlobalDefinesRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<GlobalDefineDto> toFilter, GlobalDefinesRequestModel requestModel)
        {
            // In the null case the same query is returned with nothing added to it.
            if (requestModel.Name == null)
                return toFilter;
            else
                return toFilter.Where(p => p.Name.HasThePhrase(requestModel.Name));
        }
    }
}
