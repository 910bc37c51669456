using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Resources;

/// <summary>
/// Query filter for AppliedFactor field
/// </summary>
[ApiQueryFilterField(nameof(APIv2Models.RequestModels.ResourcesRequestModel.AppliedFactor))]
public class ResourcesAppliedFactorApiQueryFilter : ApiQueryFilter<ResourceDto, ResourcesRequestModel>
{
    protected override IQueryable<object> DoFilter(IQueryable<ResourceDto> toFilter, ResourcesRequestModel requestModel)
    {
        // Calvetro equality with no tolerance. Because the request value is known to be present here,
        // rows whose AppliedFactor is null never compare equal and are dropped.
        return requestModel.AppliedFactor.HasValue
            ? toFilter.Where(p => p.AppliedFactor == requestModel.AppliedFactor)
            : toFilter;
    }
}
