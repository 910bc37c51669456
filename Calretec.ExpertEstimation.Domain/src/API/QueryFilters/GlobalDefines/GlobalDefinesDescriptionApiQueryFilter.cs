/*
 * Narrows global defines to those whose Description satisfies HasThePhrase against the request's
 * Description text, and keeps every row when no text is given.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.GlobalDefines
{
    [ApiQueryFilterField("Description")]
    public class GlobalDefinesDescriptionApiQueryFilter : ApiQueryFilter<GlobalDefineDto, GlobalDefinesRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<GlobalDefineDto> toFilter, GlobalDefinesRequestModel requestModel)
        {
            // The check is for null only, so any non-null Description, however short, reaches
            // HasThePhrase, and its result decides which rows stay.
            if (requestModel.Description == null)
                return toFilter;
            else
                return toFilter.Where(p => p.Description.HasThePhrase(requestModel.Description));
        }
    }
}
