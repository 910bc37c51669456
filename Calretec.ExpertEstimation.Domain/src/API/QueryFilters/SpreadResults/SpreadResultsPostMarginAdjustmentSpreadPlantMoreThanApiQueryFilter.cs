/*
 * Keeps only spread result rows whose post-margin-adjustment Plant spread exceeds the request's
 * threshold, and leaves the query untouched when no threshold is given. The predicate is appended
 * with Where, so it narrows whatever earlier filters have already selected on the same query.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults;

[ApiQueryFilterField(nameof(SpreadResultsRequestModel.PostMarginAdjustmentSpreadPlantMoreThan))]
public class SpreadResultsPostMarginAdjustmentSpreadPlantMoreThanApiQueryFilter : ApiQueryFilter<
        SpreadCalculationItemResultDto, SpreadResultsRequestModel>
{
    /// <inheritdoc />
    protected override IQueryable<dynamic> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter,
        SpreadResultsRequestModel requestModel)
    {
        // An unset threshold means the caller did not ask for this filter, so every row stays.
        if (!requestModel.PostMarginAdjustmentSpreadPlantMoreThan.HasValue)
        {
            return toFilter;
        }

        // The checks short-circuit, so the Plant entry is read only when the map exists and holds
        // that key; rows without it are dropped rather than treated as zero. With a threshold of
        // 100, a spread of 150 passes and 100 fails.
        Expression<Func<SpreadCalculationItemResultDto, bool>> postMarginAdjustmentSpreadPlantMoreThan = p =>
            p.PostMarginAdjustmentSpread != null
            && p.PostMarginAdjustmentSpread.ContainsKey(ResourceType.Plant)
            && p.PostMarginAdjustmentSpread[ResourceType.Plant] > requestModel.PostMarginAdjustmentSpreadPlantMoreThan.Value;

        return toFilter.Where(postMarginAdjustmentSpreadPlantMoreThan);
    }
}
