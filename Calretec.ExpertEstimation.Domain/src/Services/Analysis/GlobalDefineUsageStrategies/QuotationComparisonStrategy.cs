/*
 * Finds where a global define is referenced in a project's quotation comparisons and returns the
 * hits as nested entries. GetUsage creates one section id, then each comparison that has a stored
 * calculation result becomes a block parented to that section. Inside it, each quoter with an
 * independent cost estimate result becomes a block parented to the comparison. Its line results
 * are matched to formula text by line number and passed to GenerateCostEstimateResult. Every step
 * appends to one list passed down by reference, so output order follows the order in which
 * comparisons and quoters are returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Models.CostEstimates;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;
using Calretec.ExpertEstimation.Dtos.Analysis.GlobalDefines;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CostEstimates;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimateCalculationResults;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.GlobalDefineUsageStrategies
{
    /// <summary>
    /// Reports global define usage in quotation comparisons, grouped as Quotation Comparisons, then
    /// each comparison, then each quoter, then each line.
    /// </summary>
    public class QuotationComparisonStrategy : CostEstimateStrategyBase
    {
        private readonly IQuotationComparisonControllerService _quotationComparisonControllerService;
        private readonly IQuotationComparisonCalculationResultControllerService _quotationComparisonCalculationResultControllerService;

        public QuotationComparisonStrategy(
            IQuotationComparisonControllerService quotationComparisonControllerService,
            IQuotationComparisonCalculationResultControllerService quotationComparisonCalculationResultControllerService)
        {
            _quotationComparisonControllerService = quotationComparisonControllerService;
            _quotationComparisonCalculationResultControllerService = quotationComparisonCalculationResultControllerService;
        }

        /// <summary>
        /// Position of this section among the other usage strategies.
        /// </summary>
        public override int Order => 4;

        public override IEnumerable<GlobalDefineUseDto> GetUsage(Guid projectId, string globalDefineName, Regex regex)
        {
            // A new id is made on every call, so the section's id differs each time usage is
            // queried; comparison blocks use it as their parent id.
            var sectionId = Guid.NewGuid();
            var sectionName = "Quotation Comparisons";
            return GenerateSectionResult(sectionId, GenerateQuotationComparisonsResult(sectionId, projectId, globalDefineName, regex), sectionName);
        }

        private List<GlobalDefineUseDto> GenerateQuotationComparisonsResult(Guid sectionId, Guid projectId, string globalDefineName, Regex regex)
        {
            var result = new List<GlobalDefineUseDto>();
            // Comparisons and their calculation results are read separately for the same project
            // and later joined by comparison id, not by position.
            var allQuotationComparisons = _quotationComparisonControllerService.GetForRead(projectId);
            var comparisonResults = _quotationComparisonCalculationResultControllerService.GetForRead(projectId);

            allQuotationComparisons.ForEach(comparison =>
            {
                // Each comparison adds its block directly into result instead of returning a list,
                // so nothing is added for a comparison that is skipped.
                GenerateResultForComparison(sectionId, globalDefineName, regex, comparisonResults, comparison, result);
            });

            return result;
        }

        private void GenerateResultForComparison(Guid sectionId, string globalDefineName, Regex regex, IQuotationComparisonCalculationResultDomainModel[] comparisonResults,
            IQuotationComparisonDomainModel comparison, List<GlobalDefineUseDto> result)
        {
            // Comparisons with no calculation result are skipped entirely.
            var comparisonResult = comparisonResults.TryGetQuotationComparisonCalculationResult(comparison.Id);
            if (comparisonResult == null)
                return;

            // The global define name and regex are passed on unchanged; they are used only when
            // the quoter lines are examined.
            var data = GenerateQuotationComparisonResult(comparison, comparisonResult, globalDefineName, regex);
            result.AddRange(GenerateSectionResult(comparison.Id, data, comparison.Name, sectionId));
        }

        private List<GlobalDefineUseDto> GenerateQuotationComparisonResult(
            IQuotationComparisonDomainModel quotationComparison, 
            IQuotationComparisonCalculationResultDomainModel quotationComparisonCalculationResult,
            string globalDefineName,
            Regex regex)
        {
            var result = new List<GlobalDefineUseDto>();

            // Maps each quoter id to the calculation result of that quoter's independent cost
            // estimate; results are keyed by quoter id.
            var resultLookup = quotationComparisonCalculationResult.Results
                .ToDictionaryWithCapacity(i => i.Id, i => i.IndependentCostEstimateCalculationResult);

            // Quoters are visited in list order, and each one appends its own block after the
            // blocks of earlier quoters in the same comparison.
            quotationComparison.QuoterList.Quoters.ForEach(quoter =>
            {
                GenerateQuoterResult(quotationComparison, globalDefineName, regex, resultLookup, quoter, result);
            });

            return result;
        }

        private void GenerateQuoterResult(IQuotationComparisonDomainModel quotationComparison, string globalDefineName, Regex regex,
            Dictionary<Guid, ICostEstimateCalculationResultDomainModel> resultLookup, IQuotationComparisonQuoterDomainModel quoter,
            List<GlobalDefineUseDto> result)
        {
            // Quoters without an entry, or whose entry holds no cost estimate result, are skipped.
            if (!resultLookup.TryGetValue(quoter.Id, out var calculationResult) || calculationResult == null)
                return;

            // Formulas are looked up by line number so each line result can be matched to its
            // formula text; duplicate line numbers would fail here.
            var formulaLookup = quoter.IndependentCostEstimate.Lines
                .ToDictionaryWithCapacity(i => i.LineNumber, i => i.Formula);
            // The line results are translated to entities lazily through Select, and the quoter id
            // becomes the parent id of every line entry produced.
            var data = GenerateCostEstimateResult(quoter.Id, formulaLookup,
                calculationResult.LineResults.Select(CostEstimateLineCalculationResultTranslation.ToEntity), globalDefineName, regex);

            // The quoter block is parented to the comparison id, which links it to the block added
            // in GenerateResultForComparison.
            result.AddRange(GenerateSectionResult(quoter.Id, data, quoter.Name, quotationComparison.Id));
        }
    }
}
