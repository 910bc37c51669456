using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.GlobalDefines
{
    /// <summary>
    /// Registered under ValueMoreThan and keeps global defines whose value is strictly above the
    /// request's ValueMoreThan.
    /// </summary>
    [ApiQueryFilterField("ValueMoreThan")]
    public class GlobalDefinesValueMoreThanApiQueryFilter : ApiQueryFilter<GlobalDefineDto, GlobalDefinesRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<GlobalDefineDto> toFilter, GlobalDefinesRequestModel requestModel)
        {
            if (requestModel.ValueMoreThan == null)
                return toFilter;
            else
                return toFilter.Where(p => p.Value > requestModel.ValueMoreThan);
        }
    }
}
