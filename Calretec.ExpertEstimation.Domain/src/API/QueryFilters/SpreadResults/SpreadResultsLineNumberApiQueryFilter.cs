/*
 * Keeps only spread result rows whose line number equals the requested one; a null request leaves
 * the rows unfiltered.
 */
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterFieldAttribute("LineNumber")]
    public class SpreadResultsLineNumberApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<dynamic> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (requestModel.LineNumber is null) return toFilter;

            return toFilter.Where(p => p.LineNumber == requestModel.LineNumber);
        }
    }
}
