using Calretec.ExpertEstimation.Exceptions.QuotationComparison;
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.SubcontractorComparison;

/// <summary>
/// OrderBy is stable, so equal totals keep their input order and get consecutive ranks.
/// </summary>
public sealed class SubcontractorComparisonQuoteRankingCalculator : ISubcontractorComparisonQuoteRankingCalculator, IAmAQuotationComparisonCalculatorDependency
{
    public void Rank(
        string name,
        ISubcontractorCalculationResult? selectedResult,
        IReadOnlyCollection<ISubcontractorCalculationResult> results,
        IReadOnlyCollection<ISubcontractor> subcontractors)
    {
        #region null checks

        // Null-pointer check. If no subcontractor has been selected this will produce a null result.
        // In that case we should send-back an exception that informs the user of this fact.
        if (selectedResult == null)
            throw new QuotationComparisonNoSelectedQuoterException(name);

        #endregion

        // sanity checks pass. do the actual work

        // ids of the excluded subcontractors
        var excludedSubcontractorIds =
            subcontractors
                .Where(s => s.IsExcluded)
                .Select(s => s.Id)
                .ToHashSet();

        // Results whose id matches no listed subcontractor count as active and are ranked.
        var activeResults = new List<ISubcontractorCalculationResult>();

        foreach (var result in results)
        {
            // Clearing both values overwrites whatever an earlier run left on these result
            // objects.
            if (excludedSubcontractorIds.Contains(result.Id))
            {
                // excluded subcontractors get no position and no percentage
                result.Rank = null;
                result.PercentageDifference = null;
            }
            else
                activeResults.Add(result);
        }

        // order by total
        var orderedResults = activeResults.OrderBy(i => i.Total).ToArray();

        // If the selected quote is excluded, the cheapest active quote becomes the reference; with
        // no active quotes it falls back to the selected one.
        var equalsResult = excludedSubcontractorIds.Contains(selectedResult.Id) 
            ? (orderedResults.FirstOrDefault() ?? selectedResult) 
            : selectedResult;
         
        // The difference is a ratio, not scaled to 100: totals 120 against a reference of 100 give
        // 0.2. A zero reference total gives 0 for every quote instead of dividing by zero.
        for (int i = 0; i < orderedResults.Length; i++)
        {
            var result = orderedResults[i];

            // assign the position
            result.Rank = i + 1;

            // percentages
            if (result.Id == equalsResult.Id || equalsResult.Total == 0)
                result.PercentageDifference = 0;
            else
                result.PercentageDifference =
                    (result.Total - equalsResult.Total) /
                    (equalsResult.Total);
        }
    }
}
