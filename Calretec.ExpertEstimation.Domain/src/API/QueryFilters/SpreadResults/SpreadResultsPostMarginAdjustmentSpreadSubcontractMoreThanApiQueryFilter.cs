/*
 * Keeps only spread result rows whose post-margin-adjustment Subcontract spread is strictly above
 * the request's lower bound, and returns the query unchanged when no bound is set. The predicate
 * is appended with Where, so it narrows whatever the query already selects.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults;

[ApiQueryFilterField(nameof(SpreadResultsRequestModel.PostMarginAdjustmentSpreadSubcontractMoreThan))]
public class SpreadResultsPostMarginAdjustmentSpreadSubcontractMoreThanApiQueryFilter : ApiQueryFilter<
        SpreadCalculationItemResultDto, SpreadResultsRequestModel>
{
    /// <inheritdoc />
    protected override IQueryable<dynamic> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter,
        SpreadResultsRequestModel requestModel)
    {
        if (!requestModel.PostMarginAdjustmentSpreadSubcontractMoreThan.HasValue)
        {
            return toFilter;
        }

        // The null and key checks run first so that the indexer only sees rows holding Subcontract
        // data; all other rows are excluded. With a bound of 0, a spread of 0 fails and 0.01
        // passes.
        Expression<Func<SpreadCalculationItemResultDto, bool>> postMarginAdjustmentSpreadSubcontractMoreThan = p =>
            p.PostMarginAdjustmentSpread != null
            && p.PostMarginAdjustmentSpread.ContainsKey(ResourceType.Subcontract)
            && p.PostMarginAdjustmentSpread[ResourceType.Subcontract] > requestModel.PostMarginAdjustmentSpreadSubcontractMoreThan.Value;

        return toFilter.Where(postMarginAdjustmentSpreadSubcontractMoreThan);
    }
}
