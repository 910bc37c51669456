/*
 * Narrows spread calculation results to those whose pre-margin-adjustment spread has a subcontract
 * entry strictly above the bound in the request. If the request gives no bound, the query is
 * returned unfiltered.
 */
using System.Linq;
using DTO = Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("PreMarginAdjustmentSpreadSubcontractMoreThan")]
    public class SpreadResultsPreMarginAdjustmentSpreadSubcontractMoreThanApiQueryFilter : ApiQueryFilter<DTO.SpreadAnalysis.SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<DTO.SpreadAnalysis.SpreadCalculationItemResultDto> toFilter,
            SpreadResultsRequestModel requestModel)
        {
            // With no bound there is nothing to compare against, so no rows are removed.
            if (!requestModel.PreMarginAdjustmentSpreadSubcontractMoreThan.HasValue)
            {
                return toFilter;
            }

            // A row is dropped if its spread is null or has no subcontract key. The test is
            // strict, so with a bound of 100 a value of 100.5 matches but 100 does not.
            return toFilter.Where(p =>
                p.PreMarginAdjustmentSpread != null &&
                p.PreMarginAdjustmentSpread.ContainsKey(ResourceType.Subcontract) &&
                p.PreMarginAdjustmentSpread[ResourceType.Subcontract] >
                requestModel.PreMarginAdjustmentSpreadSubcontractMoreThan.Value);
        }
    }
}
