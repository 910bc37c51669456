/*
 * Keeps only spread result rows whose post-margin-adjustment spread, summed over every resource
 * type in the map, equals the request's total. The query is left alone when no total is given.
 * Unlike the per-resource filters, it needs no key check.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults;

[ApiQueryFilterField(nameof(SpreadResultsRequestModel.PostMarginAdjustmentSpreadTotal))]
public class SpreadResultsPostMarginAdjustmentSpreadTotalApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto,
    SpreadResultsRequestModel>
{
    /// <inheritdoc />
    protected override IQueryable<dynamic> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter,
        SpreadResultsRequestModel requestModel)
    {
        if (!requestModel.PostMarginAdjustmentSpreadTotal.HasValue)
        {
            return toFilter;
        }

        // A map holding Plant 40 and Subcontract 60 sums to 100 and matches a requested total of
        // 100. A row with no map is excluded, while an empty map sums to zero.
        Expression<Func<SpreadCalculationItemResultDto, bool>> postMarginAdjustmentSpreadTotal = p =>
            p.PostMarginAdjustmentSpread != null
            && p.PostMarginAdjustmentSpread.Values.Sum() == requestModel.PostMarginAdjustmentSpreadTotal.Value;

        return toFilter.Where(postMarginAdjustmentSpreadTotal);
    }
}
