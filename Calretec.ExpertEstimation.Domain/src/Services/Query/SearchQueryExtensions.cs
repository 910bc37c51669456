/*
 * Filters cost estimate lines by one text field, with one overload for the updatable estimate
 * interface and one for the domain model. The caller's selector chooses the field, and a line is
 * kept when that text contains the search string, ignoring case under invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CostEstimates;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public static class SearchQueryExtensions
    {
        public static IEnumerable<ICostEstimateLine> SearchCostEstimateField(this IUpdatableCostEstimate costEstimate, Func<ICostEstimateLine, string> field, string searchString)
        {
            // The result is lazy, so the selector runs for each line only when the caller
            // enumerates it.
            return costEstimate.Lines
                .Where(l => field(l)
                    .SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase));
        }
        
        public static IEnumerable<ICostEstimateLineDomainModel> SearchCostEstimateField(this ICostEstimateDomainModel costEstimate, Func<ICostEstimateLineDomainModel, string> field, string searchString)
        {
            return costEstimate.Lines
                .Where(l => field(l)
                    .SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
