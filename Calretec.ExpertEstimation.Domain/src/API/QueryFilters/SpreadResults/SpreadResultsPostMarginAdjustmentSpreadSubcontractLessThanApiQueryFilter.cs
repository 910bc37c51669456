/*
 * Keeps only spread result rows whose post-margin-adjustment Subcontract spread is strictly below
 * the request's upper bound, and passes the query through when no bound is given. Because it only
 * appends a Where, pairing it with a more-than filter on the same query narrows the result to an
 * open range.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults;

[ApiQueryFilterField(nameof(SpreadResultsRequestModel.PostMarginAdjustmentSpreadSubcontractLessThan))]
public class SpreadResultsPostMarginAdjustmentSpreadSubcontractLessThanApiQueryFilter : ApiQueryFilter<
        SpreadCalculationItemResultDto, SpreadResultsRequestModel>
{
    /// <inheritdoc />
    protected override IQueryable<dynamic> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter,
        SpreadResultsRequestModel requestModel)
    {
        // An unset bound leaves every row in place.
        if (!requestModel.PostMarginAdjustmentSpreadSubcontractLessThan.HasValue)
        {
            return toFilter;
        }

        // Missing maps or Subcontract entries exclude the row rather than counting as zero, so
        // rows without Subcontract data never satisfy the bound. With a bound of 50, a spread of
        // 49 passes and 50 fails.
        Expression<Func<SpreadCalculationItemResultDto, bool>> postMarginAdjustmentSpreadSubcontractLessThan = p =>
            p.PostMarginAdjustmentSpread != null
            && p.PostMarginAdjustmentSpread.ContainsKey(ResourceType.Subcontract)
            && p.PostMarginAdjustmentSpread[ResourceType.Subcontract] < requestModel.PostMarginAdjustmentSpreadSubcontractLessThan.Value;

        return toFilter.Where(postMarginAdjustmentSpreadSubcontractLessThan);
    }
}
