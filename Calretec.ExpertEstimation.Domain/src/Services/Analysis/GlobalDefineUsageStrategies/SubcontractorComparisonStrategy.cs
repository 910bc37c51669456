/*
 * Reports where a global define is used in a project's subcontractor comparisons, as a flat list
 * of tree nodes under one top section. The levels are comparison, then subcontractor, then one
 * section for the subcontractor's independent cost estimate and one per subcontractor item, each
 * holding the line nodes from GenerateCostEstimateResult. Each level is closed by
 * GenerateSectionResult, so every section node follows its children and any level without usage
 * drops out. Stored calculation results are looked up by comparison, subcontractor and item id.
 * Item sections are labelled with the direct cost schedule line number of the linked item.
 */
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Analysis.GlobalDefines;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.GlobalDefineUsageStrategies
{
    public class SubcontractorComparisonStrategy : CostEstimateStrategyBase
    {
        private readonly ISubcontractorComparisonRepository _subcontractorComparisonRepository;
        private readonly ISubcontractorComparisonCalculationResultsRepository _subcontractorComparisonCalculationResultsRepository;

        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;

        public SubcontractorComparisonStrategy(
            ISubcontractorComparisonRepository subcontractorComparisonRepository,
            ISubcontractorComparisonCalculationResultsRepository subcontractorComparisonCalculationResultsRepository,
            IDirectCostScheduleRepository directCostScheduleRepository)
        {
            _subcontractorComparisonRepository = subcontractorComparisonRepository;
            _subcontractorComparisonCalculationResultsRepository = subcontractorComparisonCalculationResultsRepository;
            _directCostScheduleRepository = directCostScheduleRepository;
        }

        public override int Order => 5;

        public override IEnumerable<GlobalDefineUseDto> GetUsage(Guid projectId, string globalDefineName, Regex regex)
        {
            // A new id each call, like the other generated section ids; comparison and
            // subcontractor nodes keep their stored ids.
            var sectionId = Guid.NewGuid();
            var sectionName = "Subcontractor Comparisons";
            return GenerateSectionResult(sectionId, GenerateSubcontractorComparisonsResult(sectionId, projectId, globalDefineName, regex), sectionName);
        }

        private List<GlobalDefineUseDto> GenerateSubcontractorComparisonsResult(Guid sectionId, Guid projectId, string globalDefineName, Regex regex)
        {
            var result = new List<GlobalDefineUseDto>();
            var subcontractors = _subcontractorComparisonRepository.GetForRead(projectId).Comparisons;
            // Calculation results are keyed by the comparison they belong to, so comparisons
            // without stored results are skipped below.
            var comparisonResultsLookup = _subcontractorComparisonCalculationResultsRepository
                .GetForRead(projectId)
                .Results
                .ToDictionary(i => i.Id);

            subcontractors.ForEach(comparison =>
            {
                if (!comparisonResultsLookup.TryGetValue(comparison.Id, out var resultRoot))
                {
                    return;
                }

                // Each comparison becomes a section under the top section and keeps the
                // comparison's own id.
                result.AddRange(GenerateSectionResult(
                    comparison.Id,
                    GenerateSubcontractorComparisonResult(projectId, comparison, resultRoot, globalDefineName, regex),
                    comparison.Name,
                    sectionId));
            });
            return result;
        }

        private List<GlobalDefineUseDto> GenerateSubcontractorComparisonResult(
            Guid projectId,
            ISubcontractorComparison comparison,
            ISubcontractorComparisonCalculationResult subcontractorComparisonCalculationResult,
            string globalDefineName,
            Regex regex)
        {
            var result = new List<GlobalDefineUseDto>();
            var calculatedResultLookup = subcontractorComparisonCalculationResult.Results.ToDictionaryWithCapacity(i => i.Id);
            // The whole direct cost schedule is read once per comparison to map cost schedule item
            // ids to line numbers.
            var directCostItemLineNumberLookup = _directCostScheduleRepository.GetForRead(projectId)
                .ItemsById.Values
                .ToDictionaryWithCapacity(i => i.Id, i => i.LineNumber);
            var itemLookup = comparison.Items
                .ToDictionaryWithCapacity(i => i.Id, i => directCostItemLineNumberLookup[i.CostScheduleItemId]);

            comparison.Subcontractors.ForEach(subcontractor =>
            {
                result.AddRange(GenerateSectionResult(
                    subcontractor.Id,
                    GenerateSubcontractorResults(subcontractor, calculatedResultLookup[subcontractor.Id], itemLookup, globalDefineName, regex),
                    subcontractor.Name,
                    comparison.Id));
            });
            return result;
        }

        private List<GlobalDefineUseDto> GenerateSubcontractorResults(
            ISubcontractor subcontractor,
            ISubcontractorCalculationResult subcontractorCalculationResult,
            Dictionary<Guid, int> directCostItemLineNumberLookup,
            string globalDefineName,
            Regex regex)
        {
            var results = new List<GlobalDefineUseDto>();

            var itemResultsLookup = subcontractorCalculationResult.Results.ToDictionaryWithCapacity(i => i.Id);
            var sectionId = Guid.NewGuid();
            // The independent cost estimate's formulas are keyed by line number and passed to
            // GenerateCostEstimateResult with the new section id and the line results.
            var costEstimateLakupLookup = subcontractor.CostEstimate.Lines.ToDictionaryWithCapacity(i => i.LineNumber, i => i.Formula);

            results.AddRange(GenerateSectionResult(
                sectionId,
                GenerateCostEstimateResult(sectionId, costEstimateLakupLookup, subcontractorCalculationResult.IndependentCostEstimateCalculationResult.LineResults, globalDefineName, regex),
                "Independent Cost Estimate",
                subcontractor.Id));
            // Item sections are added directly under the subcontractor, beside the independent
            // cost estimate section, with no node of their own.
            results.AddRange(GenerateSubcontractorItemsResult(
                    subcontractor.Id,
                    subcontractor.Items,
                    itemResultsLookup,
                    directCostItemLineNumberLookup,
                    globalDefineName,
                    regex));
            return results;
        }

        private List<GlobalDefineUseDto> GenerateSubcontractorItemsResult(
            Guid parentId,
            IEnumerable<ISubcontractorItem> items,
            Dictionary<Guid, ISubcontractorItemCalculationResult> calculatedResultLookup,
            Dictionary<Guid, int> directCostItemLineNumberLookup,
            string globalDefineName,
            Regex regex)
        {
            var result = new List<GlobalDefineUseDto>();
            items.ForEach(item =>
            {
                // Each item gets its own formula lookup and a fresh section id, and its
                // calculation result is found by the subcontractor item id.
                var costEstimateLakupLookup = item.CostEstimate.Lines.ToDictionaryWithCapacity(i => i.LineNumber, i => i.Formula);
                var sectionId = Guid.NewGuid();
                result.AddRange(GenerateSectionResult(
                    sectionId, GenerateCostEstimateResult(sectionId,
                    costEstimateLakupLookup,
                    calculatedResultLookup[item.Id].CostEstimateCalculationResult.LineResults, globalDefineName, regex),
                    "Direct Cost Item Line Number {0}".FormatWith(directCostItemLineNumberLookup[item.SubcontractorComparisonItemId]),
                    parentId));
            });
            return result;
        }
    }
}
