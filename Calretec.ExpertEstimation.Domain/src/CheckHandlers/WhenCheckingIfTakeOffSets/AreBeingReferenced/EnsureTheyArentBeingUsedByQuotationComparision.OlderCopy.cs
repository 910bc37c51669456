/*
 * Finds quotation comparison lines that use defines from the take-off sets being checked and
 * records them on the check. Check indexes the project's comparisons by id and gathers the define
 * names of the selected take-off sets. It keeps only calculation results whose quotes have at
 * least one line referencing such a define. For each matching line it pairs the result with its
 * comparison by id and resolves the quote's quoter. It then appends a description naming the
 * define, comparison, quoter and line, plus the define name itself.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Checks.TakeOffSets;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparionAggregate;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfTakeOffSets.AreBeingreferenced
{
    public class EnsureTheyArentBeingUsedByQuotationComparision : CheckHandlerBase, ICarryOutChecks<TakeOffSetsAreBeingReferencedCheck>
    {
        private readonly ITakeOffSetRepository _takeOffSetRepository;
        private readonly IQuotationComparisonRepository _quotationComparisonRepository;
        private readonly IQuotationComparisonCalculationResultsRepository _resultsRepository;

        public EnsureTheyArentBeingUsedByQuotationComparision(ITakeOffSetRepository takeOffSetRepository,
            IQuotationComparisonRepository quotationComparisonRepository,
            IQuotationComparisonCalculationResultsRepository resultsRepository)
        {
            _takeOffSetRepository = takeOffSetRepository;
            _quotationComparisonRepository = quotationComparisonRepository;
            _resultsRepository = resultsRepository;
        }

        public void Check(TakeOffSetsAreBeingReferencedCheck check)
        {
            // Keyed by comparison id; a calculation result whose id has no comparison here is
            // skipped by the lookup further down.
            var quotationComparisonDictionary = _quotationComparisonRepository.GetForRead(check.ProjectId).Comparisons.ToDictionary(i => i.Id);
            var takeOffSets = _takeOffSetRepository.GetForRead(check.ProjectId);
            var relevantTakeOffSets = takeOffSets.Items.Where(t => check.TakeOffSetIds.Contains(t.Id));
            // The set drops names that several take-off sets share, and it makes the Contains
            // tests in the filters below hash lookups instead of list scans.
            var defineNamesToCheck = new HashSet<string>();
            foreach (var takeOffSet in relevantTakeOffSets)
            {
                defineNamesToCheck.AddRange(takeOffSet.TakeOffDefineList.Items.Select(d => d.Name));
            }

            var results = _resultsRepository.GetForRead(check.ProjectId);
            // This pre-filter drops results with null QuoteResults and results with no matching
            // line, so each result visited below yields at least one line.
            var differedResults = results.Results.Where(
                r => r.QuoteResults != null && r.QuoteResults.Any(
                    qr => qr.CostEstimateCalculationResult.LineResults.Any(
                        l => l.ReferencedDefines.Values.Any(
                            d => (d.Scope == DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(d.Name))))));

            foreach (var differedResult in differedResults)
            {
                foreach (var quoteResult in differedResult.QuoteResults)
                {
                    // The same TakeOffDefine-scope and name test as the filter above is repeated here to
                    // pick the individual lines within each quote.
                    foreach (var lineResult in quoteResult.CostEstimateCalculationResult.LineResults.Where(
                        lr => lr.ReferencedDefines.Values.Any(
                            d => (d.Scope == DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(d.Name)))))
                    {
                         QuotationComparison comparison;
                         // The calculation result's Id is used as the comparison key. When no
                         // comparison has that id, the line is skipped and nothing is added.
                         if (!quotationComparisonDictionary.TryGetValue(differedResult.Id, out comparison))
                         {
                             continue;
                         }
                        // Both maps are rebuilt for each matching line. The first turns the quote
                        // result's Id into a quote, and the second turns that quote's QuoterId
                        // into the quoter whose name is reported.
                        var quoteDictionary = comparison.QuotationComparisonDetails.Quotes.ToDictionary(i => i.Id);
                        var quoterDictionary = comparison.QuotationComparisonQuoterList.Quoters.ToDictionary(i => i.Id);

                        foreach (var referencedDefine in lineResult.ReferencedDefines.Where(x=> x.Value.Scope == DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(x.Value.Name)))
                        {
                            check.ReferenceDescriptions.Add("{0} - Referenced by Quotation Comparison '{1}' by Quoter '{2}' on Independent Cost Estimate Line: {3}"
                                .FormatWith(referencedDefine.Value.Name, comparison.Name, quoterDictionary[quoteDictionary[quoteResult.Id].QuoterId].Name, lineResult.LineNumber));
                            check.DefineNamesBeingReferenced.Add(referencedDefine.Value.Name);
                        }
                    }
                }
            }
        }
    }
}
