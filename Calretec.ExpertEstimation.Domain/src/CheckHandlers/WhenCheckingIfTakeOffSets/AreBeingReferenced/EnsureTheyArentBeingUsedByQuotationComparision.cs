/*
 * Finds where defines belonging to the chosen take-off sets are referenced in the independent cost
 * estimates of the project's quotation comparisons, and records each use on the check. Check loads
 * the comparisons by Id and the calculation results, pairs each result with its comparison by Id
 * and each quoter result with its quoter by Id, then hands each pair to ProcessQuoterResults. That
 * method scans the lines of the quoter's independent cost estimate for references of scope
 * TakeOffDefine whose name is among the selected sets' define names. Results without a matching
 * comparison or quoter are skipped, since the description needs both names.
 */
namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfTakeOffSets.AreBeingReferenced
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Checks.TakeOffSets;
    using Enums;
    using Extensions;
    using FactHandlers;
    using Interfaces;
    using Models.QuotationComparisons;
    using Repositories;
    using Services.Controller.QuotationComparisons;
    using Calretec.ExpertEstimation.Extensions;

    public class EnsureTheyArentBeingUsedByQuotationComparision :
        CheckHandlerBase,
        ICarryOutChecks<TakeOffSetsAreBeingReferencedCheck>
    {
        /// <summary>
        /// Supplies the calculation results that are searched; the comparison service supplies the
        /// names used in the descriptions.
        /// </summary>
        private readonly IQuotationComparisonCalculationResultControllerService
            _quotationComparisonCalculationResultControllerService;

        private readonly IQuotationComparisonControllerService _quotationComparisonControllerService;
        private readonly ITakeOffSetRepository _takeOffSetRepository;

        public EnsureTheyArentBeingUsedByQuotationComparision(ITakeOffSetRepository takeOffSetRepository,
            IQuotationComparisonControllerService quotationComparisonControllerService,
            IQuotationComparisonCalculationResultControllerService quotationComparisonCalculationResultControllerService
        )
        {
            _takeOffSetRepository = takeOffSetRepository;
            _quotationComparisonControllerService = quotationComparisonControllerService;
            _quotationComparisonCalculationResultControllerService = quotationComparisonCalculationResultControllerService;
        }

        public void Check(TakeOffSetsAreBeingReferencedCheck check)
        {
            // Indexed by Id so each calculation result can find its comparison by the same Id
            // without a linear search.
            var quotationComparisonsById = _quotationComparisonControllerService
                .GetForRead(check.ProjectId)
                .ToDictionaryWithCapacity(i => i.Id);

            // A HashSet removes duplicate names across the selected sets and makes each Contains
            // test a hash lookup, as it runs for every referenced define.
            var defineNamesToCheck = new HashSet<string>(_takeOffSetRepository
                .GetForRead(check.ProjectId)
                .Items
                .Where(t => check.TakeOffSetIds.Contains(t.Id))
                .SelectMany(t => t.TakeOffDefineList.Items.Select(d => d.Name)));

            IEnumerable<IQuotationComparisonCalculationResultDomainModel> quotationComparisonCalculationResults =
                _quotationComparisonCalculationResultControllerService
                    .GetForRead(check.ProjectId);

            foreach (var quotationComparisonCalculationResult in quotationComparisonCalculationResults)
            {
                // A calculation result with null Results has no quoter results to search and is
                // skipped.
                if (quotationComparisonCalculationResult.Results != null)
                {
                    // The calculation result shares its Id with its comparison; a result whose Id
                    // has no comparison adds nothing.
                    if (quotationComparisonsById.TryGetValue(quotationComparisonCalculationResult.Id,
                            out var quotationComparison))
                    {
                        // Rebuilt for each comparison, since quoter Ids are looked up only within
                        // that comparison's quoter list.
                        var quotersById = quotationComparison.QuoterList.Quoters.ToDictionaryWithCapacity(i => i.Id);
                        foreach (var quotationComparisonQuoterResult in quotationComparisonCalculationResult.Results)
                        {
                            // A quoter result whose Id matches no quoter in the comparison is
                            // skipped.
                            if (quotersById.TryGetValue(quotationComparisonQuoterResult.Id, out var quoter))
                            {
                                ProcessQuoterResults(check, quotationComparisonQuoterResult, defineNamesToCheck,
                                    quotationComparison, quoter);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one description and one define name to the check for each matching reference on any
        /// line of this quoter's independent cost estimate; the comparison and quoter are used only
        /// for their names in the text.
        /// </summary>
        private static void ProcessQuoterResults(TakeOffSetsAreBeingReferencedCheck check,
            IQuotationComparisonQuoterCalculationResultDomainModel quotationComparisonQuoterResult,
            HashSet<string> defineNamesToCheck,
            IQuotationComparisonDomainModel quotationComparison,
            IQuotationComparisonQuoterDomainModel quoter)
        {
            foreach (var lineResult in quotationComparisonQuoterResult.IndependentCostEstimateCalculationResult
                         .LineResults)
            {
                // ReferencedDefines is walked as key/value pairs; only the value's Scope and Name
                // are used, never the key.
                foreach (var referencedDefineKeyValuePair in lineResult.ReferencedDefines)
                {
                    var referencedDefine = referencedDefineKeyValuePair.Value;
                    if (referencedDefine.Scope == DefinedValueType.TakeOffDefine &&
                        defineNamesToCheck.Contains(referencedDefine.Name))
                    {
                        // FormatWith fills the numbered placeholders in order, e.g. "Area -
                        // Referenced by Quotation Comparison 'QC1' by Quoter 'Q1' on Independent
                        // Cost Estimate Line: 2".
                        check.ReferenceDescriptions.Add(
                            "{0} - Referenced by Quotation Comparison '{1}' by Quoter '{2}' on Independent Cost Estimate Line: {3}"
                                .FormatWith(referencedDefine.Name, quotationComparison.Name, quoter.Name,
                                    lineResult.LineNumber));
                        // Added for each reference, so a name used on several lines or by several
                        // quoters is added repeatedly.
                        check.DefineNamesBeingReferenced.Add(referencedDefine.Name);
                    }
                }
            }
        }
    }
}
