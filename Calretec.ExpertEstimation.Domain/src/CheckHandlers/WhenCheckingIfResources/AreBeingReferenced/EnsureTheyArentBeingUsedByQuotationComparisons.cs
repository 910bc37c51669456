/*
 * Finds where the checked resources are used across the project's quotation comparisons, both in
 * each comparison's own resource lines and in the independent cost estimate lines of its quoters.
 * Each match, not each resource, adds a result text and a referenced id to the check. A resource
 * used in several places is therefore recorded several times.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Resources;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfResources.AreBeingReferenced
{
    public class EnsureTheyArentBeingUsedByQuotationComparisons : CheckHandlerBase, ICarryOutChecks<AreBeingReferencedCheck>
    {
        private readonly IQuotationComparisonControllerService _quotationComparisonControllerService;

        public EnsureTheyArentBeingUsedByQuotationComparisons(IQuotationComparisonControllerService quotationComparisonControllerService)
        {
            _quotationComparisonControllerService = quotationComparisonControllerService;
        }

        public void Check(AreBeingReferencedCheck check)
        {
            var quotationComparisons = _quotationComparisonControllerService.GetForRead(check.ProjectId);

            // Pairs each resource line with its comparison so the result text can name the
            // comparison; the query is deferred and runs in the first loop below.
            var mainQuotationResources = quotationComparisons.SelectMany(
                quotationComparison => quotationComparison.Resources,
                (quotationComparison, resource) => new { QuotationComparison = quotationComparison, Resource = resource });

            // Comparisons keyed by their Id; the second loop reads only the values.
            var quoters = quotationComparisons.ToDictionaryWithCapacity(k => k.Id);

            // A plain array, so each Contains call is a linear scan over the checked ids.
            var resourceIdsToCheck = check.ResourcesToCheck.Select(r => r.Key).ToArray();

            foreach (var resource in mainQuotationResources.Where(i => resourceIdsToCheck.Contains(i.Resource.ResourceId)).ToArray())
            {
                check.CheckResults.Add("Quotation Comparison: {0} - Line : {1}".FormatWith(resource.QuotationComparison.Name, resource.Resource.LineNumber));
                check.ResourcesIdsBeingReferenced.Add(resource.Resource.ResourceId);
            }

            // Every quoter of every comparison is scanned, and each estimate line that uses a
            // checked resource gives its own result.
            foreach (KeyValuePair<Guid, IQuotationComparisonDomainModel> quotationComparisonEntry in quoters)
            {
                foreach (var quoter in quotationComparisonEntry.Value.QuoterList.Quoters)
                {
                    foreach (var line in quoter.IndependentCostEstimate.Lines)
                    {
                        // Estimate lines may have no resource; those are skipped before Value is
                        // read.
                        if (!line.ResourceId.IsNullOrEmpty())
                        {
                            if (resourceIdsToCheck.Contains(line.ResourceId.Value))
                            {
                                check.CheckResults.Add($"Quotation Comparison: {quotationComparisonEntry.Value.Name} - Quoter: {quoter.Name} - Independent Cost Estimate Line {line.LineNumber}");
                                check.ResourcesIdsBeingReferenced.Add(line.ResourceId.Value);
                            }
                        }
                    }
                }
            }
        }
    }
}
