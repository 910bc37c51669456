/*
 * Builds the overhead cost schedule code-allocations report for one project, with one line per
 * schedule item. Execute loads the schedule items, their calculation results and the project's
 * code sets, then resolves the requested code set. It loads resources and cost estimate
 * calculation results only after that, and throws ExpertEstimationException when any load fails.
 * If the code set cannot be resolved, it returns an empty report that still lists the available
 * code sets. Each line is built by the base class's ToDto, with optional nested cost estimate
 * lines from a separate factory service. SummariseAllocations supplies the per-code overhead
 * allocation rows for a schedule item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Repositories.CalculationResults;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Entities.CalculationResultAggregates;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.Domain.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Report.CodeAllocations
{
    public sealed class OverheadCostScheduleCodeAllocationsReportFactoryService :
        CostScheduleCodeAllocationsReportFactoryServiceBase,
        IOverheadCostScheduleCodeAllocationsReportFactoryService
    {
        /// <summary>
        /// Repositories for the schedule and its results, plus the factory that builds the nested
        /// cost estimate lines. The code-set, message and resource sources are handed to the base
        /// class.
        /// </summary>
        private readonly IOverheadCostScheduleRepository _costScheduleRepository;
        private readonly IOverheadCostEstimateCodeAllocationsReportFactoryService _costEstimateCodeAllocationsFactory;
        private readonly IOverheadCostEstimateCalculationResultsAggregateRepository _costEstimateCalculationResultsAggregate;
        private readonly IOverheadCostScheduleCalculationResultsRepository _calculationResultsRepository;

        public OverheadCostScheduleCodeAllocationsReportFactoryService(
            IProjectMessagesQueryDomainService projectMessageQueryService,
            ICodeSetRepository codeSetRepository,
            IOverheadCostScheduleRepository costScheduleRepository,
            IOverheadCostEstimateCodeAllocationsReportFactoryService costEstimateCodeAllocationsFactory,
            IOverheadCostScheduleCalculationResultsRepository calculationResultsRepository,
            IResourceScheduleRepository resourceRepository,
            IOverheadCostEstimateCalculationResultsAggregateRepository costEstimateCalculationResultsAggregate)
            : base(projectMessageQueryService, codeSetRepository, resourceRepository)
        {
            _costScheduleRepository = costScheduleRepository;
            _costEstimateCodeAllocationsFactory = costEstimateCodeAllocationsFactory;
            _calculationResultsRepository = calculationResultsRepository;
            _costEstimateCalculationResultsAggregate = costEstimateCalculationResultsAggregate;
        }

        /// <summary>
        /// The order of steps matters. Failures before the code set is resolved always throw, but
        /// an unresolvable code set returns early, so the resource and cost estimate loads are
        /// never tried for it.
        /// </summary>
        public override CostScheduleCodeAllocationsReportDto Execute(
            Guid projectId,
            Guid? codeSetId,
            bool showCostEstimateLines,
            FormattingDto formattingSettings)
        {
            if (!TryGetScheduleItems(projectId, out var scheduleItems))
            {
                throw new ExpertEstimationException($"Cannot load Schedule Items for project ({projectId})");
            }

            if (!TryGetCalculationResults(projectId, out var calculationResults))
            {
                throw new ExpertEstimationException($"Cannot load Calculation Results for project ({projectId})");
            }

            if (!TryGetCodeSets(projectId, out var codeSets))
            {
                throw new ExpertEstimationException($"Cannot load Code Sets for project ({projectId})");
            }

            var codeSetsDto = GetCodeSetsDto(codeSets);

            // The empty report echoes the requested codeSetId, which may be null, rather than a
            // resolved id.
            if (!TryGetCodeSet(codeSets, codeSetId, out var codeSet))
            {
                return new CostScheduleCodeAllocationsReportDto(
                    GetProjectMessages(projectId),
                    tenderNumber: null,
                    codeSetId,
                    lines: Enumerable.Empty<CostScheduleCodeAllocationsReportLineDto>(),
                    codeSets: codeSetsDto);
            }

            if (!TryGetResources(projectId, out var resources))
            {
                throw new ExpertEstimationException($"Cannot load Resources for project ({projectId})");
            }

            if (!TryGetCostEstimateCalculationResult(projectId, out var costEstimateCalculationResults))
            {
                throw new ExpertEstimationException($"Cannot load Cost Estimate Calculation Results for project ({projectId})");
            }

            // Maps code id to code so that code names can be expanded with their parent path when
            // lines are built.
            var codesById = codeSet.Items.ToDictionaryWithCapacity(code => code.Id);

            // Collects every id that some item names as its effective parent. Guid.Empty marks an
            // item with no parent and is left out. For items P, C1 (parent P) and C2 (parent P),
            // the set holds only P.
            var parentCostScheduleIds = scheduleItems
                .Where(item => item.EffectiveParentId != Guid.Empty)
                .Select(item => item.EffectiveParentId)
                .ToHashSet();

            // The Aggregate appends one DTO per item, so lines follow the order of the schedule's
            // ItemsById.Values.
            var lineDtos = scheduleItems
                .Aggregate(new List<CostScheduleCodeAllocationsReportLineDto>(), (collection, scheduleItem) =>
                {
                    // An item with no calculation result gets null here rather than an exception.
                    var calculationResult = calculationResults.GetValueOrDefault(scheduleItem.Id);
                    // The resource is null when the item has no ResourceId or the id is not among
                    // the loaded resources; the name passed on is then null.
                    var resource = scheduleItem.ResourceId.HasValue ? resources.GetValueOrDefault(scheduleItem.ResourceId.Value) : null;
                    // The bool result is ignored. A cost estimate with no result leaves
                    // costEstimateResult at its default, and that value is passed to the nested
                    // factory.
                    costEstimateCalculationResults.TryGetValue(scheduleItem.CostEstimateId, out var costEstimateResult);

                    // Build the individual cost estimate lines against the schedule lines in-case they expend
                    var costEstimateLines = scheduleItem.CostEstimateId != Guid.Empty && showCostEstimateLines
                        ? _costEstimateCodeAllocationsFactory.Execute(
                            projectId,
                            codeSet,
                            scheduleItem.Id,
                            scheduleItem.CostEstimateId,
                            costEstimateResult,
                            formattingSettings)
                        : Array.Empty<CostEstimateCodeAllocationsReportLineDto>();

                    collection.Add(
                        ToDto(
                            scheduleItem,
                            costEstimateLines,
                            calculationResult,
                            resource?.Name,
                            codeSet,
                            parentCostScheduleIds,
                            formattingSettings,
                            codesById));

                    return collection;
                });

            // Uses the resolved code set's Id, not the requested codeSetId.
            return new CostScheduleCodeAllocationsReportDto(
                GetProjectMessages(projectId),
                tenderNumber: null,
                codeSet.Id,
                lines: lineDtos,
                codeSets: codeSetsDto);
        }

        /// <summary>
        /// Walks every code in the set and keeps only the codes that hold an overhead allocation
        /// for this schedule item. Each summary row therefore carries exactly one Overheads entry.
        /// For example, if codes A, B and C exist and only A and C reference item X, two rows
        /// result, in code-set order.
        /// </summary>
        protected override List<CostScheduleAllocationsByTypeDto> SummariseAllocations(
            Guid scheduleItemId,
            ICodeSet codeSet,
            IDictionary<Guid, ICode> codesById)
        {
            return codeSet.Items.Aggregate(new List<CostScheduleAllocationsByTypeDto>(), (allocations, code) =>
            {
                if (!code.OverheadCostScheduleItems.TryGetValue(scheduleItemId, out var allocation))
                {
                    return allocations;
                }

                // The row is labelled with the code's name including its path, resolved through
                // codesById.
                var summary = new CostScheduleAllocationsByTypeDto(code.GetCodeNameWithPath(codesById));
                summary.Allocations.Add(CodeAllocationType.Overheads, allocation);
                allocations.Add(summary);

                return allocations;
            });
        }

        /// <summary>
        /// Returns false when the repository yields null or its ItemsById is null.
        /// </summary>
        private bool TryGetCalculationResults(
            Guid projectId,
            out IDictionary<Guid, IOverheadCostScheduleItemCalculationResult> calculationResults)
        {
            var costSchedule = _calculationResultsRepository.GetForRead(projectId);
            calculationResults = costSchedule?.ItemsById;

            return calculationResults != null;
        }

        /// <summary>
        /// Copies the item values into an array, so later enumeration does not go back to the
        /// repository's dictionary.
        /// </summary>
        private bool TryGetScheduleItems(Guid projectId, out IReadOnlyCollection<ICostScheduleItem> scheduleItems)
        {
            var costSchedule = _costScheduleRepository.GetForRead(projectId);
            scheduleItems = costSchedule?.ItemsById.Values.ToArray();

            return scheduleItems != null;
        }

        /// <summary>
        /// Results are keyed by cost estimate id, which Execute looks up using each schedule item's
        /// CostEstimateId.
        /// </summary>
        private bool TryGetCostEstimateCalculationResult(
            Guid projectId,
            out IDictionary<Guid, ICostEstimateCalculationResult> calculationResults)
        {
            var aggregate = _costEstimateCalculationResultsAggregate.GetForRead(projectId);
            calculationResults = aggregate?.ItemsById;

            return calculationResults != null;
        }
    }
}
