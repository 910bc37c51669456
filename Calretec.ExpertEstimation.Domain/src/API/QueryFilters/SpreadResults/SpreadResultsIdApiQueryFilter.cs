using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    /// <summary>
    /// Filters spread result rows by calvetro id. It binds to the "Id" field named in the attribute,
    /// so renaming that string detaches the filter.
    /// </summary>
    [ApiQueryFilterFieldAttribute("Id")]
    public class SpreadResultsIdApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<dynamic> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            // A missing id leaves the query unfiltered.
            if (requestModel.Id is null) return toFilter;

            return toFilter.Where(p => p.Id == requestModel.Id);
        }
    }
}
