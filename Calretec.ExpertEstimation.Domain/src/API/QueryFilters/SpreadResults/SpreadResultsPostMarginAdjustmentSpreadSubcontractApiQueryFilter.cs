/*
 * Keeps only spread result rows whose post-margin-adjustment Subcontract spread equals the
 * request's value exactly, or returns the query unchanged when that value is unset. The predicate
 * is added with Where on top of whatever the query already selects.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults;

[ApiQueryFilterField(nameof(SpreadResultsRequestModel.PostMarginAdjustmentSpreadSubcontract))]
public class SpreadResultsPostMarginAdjustmentSpreadSubcontractApiQueryFilter : ApiQueryFilter<
        SpreadCalculationItemResultDto, SpreadResultsRequestModel>
{
    /// <inheritdoc />
    protected override IQueryable<dynamic> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter,
        SpreadResultsRequestModel requestModel)
    {
        if (!requestModel.PostMarginAdjustmentSpreadSubcontract.HasValue)
        {
            return toFilter;
        }

        // Rows with no spread map or no Subcontract entry never match, and the indexer is reached
        // only after both checks pass. A request value of 250 keeps rows whose Subcontract spread
        // is exactly 250, not 249.99.
        Expression<Func<SpreadCalculationItemResultDto, bool>> postMarginAdjustmentSpreadSubcontract = p =>
            p.PostMarginAdjustmentSpread != null
            && p.PostMarginAdjustmentSpread.ContainsKey(ResourceType.Subcontract)
            && p.PostMarginAdjustmentSpread[ResourceType.Subcontract] == requestModel.PostMarginAdjustmentSpreadSubcontract.Value;

        return toFilter.Where(postMarginAdjustmentSpreadSubcontract);
    }
}
