/*
 * Turns cost schedule items into lines of a code-allocation report, leaving the whole-report build
 * and the per-item allocation summary to subclasses. ToDto combines an item, its optional
 * calculation result and its resource name into one line, and calls SummariseAllocations to fill
 * that line's allocations.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Report.CodeAllocations
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
    using Calretec.ExpertEstimation.Dtos.Formatting;
    using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
    using Calretec.ExpertEstimation.Domain.Interfaces;
    using Calretec.ExpertEstimation.Interfaces.CodeSets;
    using Calretec.ExpertEstimation.Domain.Repositories;
    using Calretec.ExpertEstimation.Domain.Services.Query;

    public abstract class CostScheduleCodeAllocationsReportFactoryServiceBase : CodeAllocationsReportFactoryServiceBase
    {
        /// <summary>
        /// Subclasses build the full report for a project; codeSetId may be null, and how that case
        /// is handled is up to each subclass.
        /// </summary>
        public abstract CostScheduleCodeAllocationsReportDto Execute(Guid projectId, Guid? codeSetId, bool showCostEstimateLines, FormattingDto formattingSettings);

        /// <summary>
        /// ToDto calls this once for each line, passing the same codesById lookup so codes can be
        /// resolved by id.
        /// </summary>
        protected abstract List<CostScheduleAllocationsByTypeDto> SummariseAllocations(Guid scheduleItemId, ICodeSet codeSetDataModel, IDictionary<Guid, ICode> codesById);

        /// <summary>
        /// All three dependencies are passed to the base class unchanged.
        /// </summary>
        protected CostScheduleCodeAllocationsReportFactoryServiceBase(IProjectMessagesQueryDomainService projectMessageQueryService, ICodeSetRepository codeSetRepository, IResourceScheduleRepository resourceRepository)
            : base(projectMessageQueryService, codeSetRepository, resourceRepository)
        {
        }

        protected CostScheduleCodeAllocationsReportLineDto ToDto(
            ICostScheduleItem scheduleItem,
            IEnumerable<CostEstimateCodeAllocationsReportLineDto> costEstimateAllocations,
            ICostScheduleItemCalculationResult calculationResult,
            string resourceName,
            ICodeSet codeSet,
            HashSet<Guid> parentCostScheduleIds,
            FormattingDto formattingDto,
            IDictionary<Guid, ICode> codesById)
        {
            // A null calculation result counts as neither a summation nor a formula, and
            // EstimatedRate and EstimatedTotal on the line stay null.
            var isSummation = calculationResult?.IsSummation ?? false;
            var isFormula = calculationResult?.IsFormula ?? false;

            // Highlight is worked out from the item, the formatting settings, both flags and the
            // set of parent schedule ids.
            var highlight = Services.Dtos.CostSummaryItemReportDtoDomainService.GetHighlight(scheduleItem, formattingDto,
                isSummation, isFormula, parentCostScheduleIds);
            var output = new CostScheduleCodeAllocationsReportLineDto()
            {
                Allocations = SummariseAllocations(scheduleItem.Id, codeSet, codesById),
                CostEstimateAllocations = costEstimateAllocations.ToArray(),
                Id = scheduleItem.Id,
                Description = scheduleItem.Description,
                EstimatedRate = calculationResult?.EstimatedRate,
                EstimatedTotal = calculationResult?.EstimatedTotal,
                Formula = scheduleItem.Formula,
                ItemNumber = scheduleItem.ItemNumber,
                LineNumber = scheduleItem.LineNumber,
                Quantity = scheduleItem.Quantity,
                Resource = resourceName,
                Unit = scheduleItem.Unit,
                IsExcluded = scheduleItem.ExcludedFromProject,
                IsBold = scheduleItem.Bold,
                IsItalics = scheduleItem.Italics,
                IsUnderlined = scheduleItem.Underline,
                Highlight = highlight
            };

            return output;
        }
    }
}
