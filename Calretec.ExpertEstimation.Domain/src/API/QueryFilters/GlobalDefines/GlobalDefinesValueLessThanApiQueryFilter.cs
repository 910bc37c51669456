using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.GlobalDefines
{
    /// <summary>
    /// Registered under ValueLessThan and keeps global defines whose value is strictly below the
    /// request's ValueLessThan.
    /// </summary>
    [ApiQueryFilterField("ValueLessThan")]
    public class GlobalDefinesValueLessThanApiQueryFilter : ApiQueryFilter<GlobalDefineDto, GlobalDefinesRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<GlobalDefineDto> toFilter, GlobalDefinesRequestModel requestModel)
        {
            if (requestModel.ValueLessThan == null)
                return toFilter;
            else
                return toFilter.Where(p => p.Value < requestModel.ValueLessThan);
        }
    }
}
