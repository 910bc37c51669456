/*
 * Finds where a named global define is used in a project's direct cost and overhead cost
 * schedules. GetUsage opens a top-level "Schedule" section and asks one helper per schedule kind
 * for its usages. Each helper loads the schedule items and their calculation results, fetches the
 * referenced cost estimates and their calculation results in one batch by id, and hands everything
 * to GetCostScheduleUsage. For each contributing item, that method reports uses in the item
 * formula and in its cost estimate lines, and nests the results as item section, then
 * schedule-kind section, then the top section, through the parent ids passed to
 * GenerateSectionResult.
 */
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Analysis.GlobalDefines;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.GlobalDefineUsageStrategies
{
    /// <summary>
    /// Responsible for the analysis of usage of a Global Define within Schedules.
    /// </summary>
    public class CostScheduleStrategy : CostEstimateStrategyBase
    {
        /// <summary>
        /// Each schedule kind has two sources. The schedule repository supplies the items (formula,
        /// line number, cost estimate id), and the calculation results repository supplies each
        /// item's referenced defines and its cost estimate calculation result id.
        /// </summary>
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;

        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;

        /// <summary>
        /// Fetch cost estimates in bulk from a set of ids, so each helper makes one call rather
        /// than one per item.
        /// </summary>
        private readonly IDirectCostEstimatesQueryDomainService _directCostEstimatesQueryDomainService;
        private readonly IOverheadCostEstimatesQueryDomainService _overheadCostEstimatesQueryDomainService;

        /// <summary>
        /// Fetch the calculation results of those cost estimates; they supply the per-line results
        /// that GenerateCostEstimateResult matches against the estimate formulas.
        /// </summary>
        private readonly IDirectCostEstimateCalculationResultsQueryDomainService _directCostEstimateCalculationResultsQueryDomainService;
        private readonly IOverheadCostEstimateCalculationResultsQueryDomainService _overheadCostEstimateCalculationResultsQueryDomainService;


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="directCostScheduleRepository">Repository for Direct Cost Schedules.</param>
        /// <param name="directCostScheduleCalculationResultsRepository">Repository for Direct Cost Schedule calculation results.</param>
        /// <param name="overheadCostScheduleRepository">Repository for Overhead Cost Schedules.</param>
        /// <param name="overheadCostScheduleCalculationResultsRepository">Repository for Overhead Cost Schedule calculation results.</param>
        /// <param name="directCostEstimatesQueryDomainService">Query service for Direct Cost Estimates.</param>
        /// <param name="overheadCostEstimatesQueryDomainService">Query service for Overhead Cost Estimates.</param>
        /// <param name="directCostEstimateCalculationResultsQueryDomainService">Query service for Direct Cost Estimate calculation results.</param>
        /// <param name="overheadCostEstimateCalculationResultsQueryDomainService">Query service for Overhead Cost Estimate calculation results.</param>
        public CostScheduleStrategy(IDirectCostScheduleRepository directCostScheduleRepository, IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository, IOverheadCostScheduleRepository overheadCostScheduleRepository, IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository, IDirectCostEstimatesQueryDomainService directCostEstimatesQueryDomainService, IOverheadCostEstimatesQueryDomainService overheadCostEstimatesQueryDomainService, IDirectCostEstimateCalculationResultsQueryDomainService directCostEstimateCalculationResultsQueryDomainService, IOverheadCostEstimateCalculationResultsQueryDomainService overheadCostEstimateCalculationResultsQueryDomainService)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;

            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;

            _directCostEstimatesQueryDomainService = directCostEstimatesQueryDomainService;
            _overheadCostEstimatesQueryDomainService = overheadCostEstimatesQueryDomainService;

            _directCostEstimateCalculationResultsQueryDomainService = directCostEstimateCalculationResultsQueryDomainService;
            _overheadCostEstimateCalculationResultsQueryDomainService = overheadCostEstimateCalculationResultsQueryDomainService;
        }

        /// <summary>
        /// The execution order for this implementation.
        /// </summary>
        public override int Order => 1;

        /// <summary>
        /// Find the usage of the target Global Define in any Cost Estimates references by Schedules.
        /// </summary>
        /// <param name="projectId">The id of the Project.</param>
        /// <param name="globalDefineName">The name of the Global Define we are finding usages for.</param>
        /// <param name="regex">The regex expression we wish to use to capture the usage.</param>
        /// <returns>Details of the usage of the target Global Define in any Cost Estimates references by Schedules.</returns>
        public override IEnumerable<GlobalDefineUseDto> GetUsage(Guid projectId, string globalDefineName, Regex regex)
        {
            // A new id on every call becomes the parent of both schedule-kind sections, so
            // repeated analyses never share section ids.
            var sectionId = Guid.NewGuid();
            var scheduleType = "Schedule";

            var result = new List<GlobalDefineUseDto>();

            // Direct cost usages are added before overhead ones, which fixes their order in the
            // returned list.
            result.AddRange(GetDirectCostUsages(sectionId, projectId, globalDefineName, regex));
            result.AddRange(GetOverheadCostUsages(sectionId, projectId, globalDefineName, regex));

            return GenerateSectionResult(sectionId, result, scheduleType);
        }

        private IEnumerable<GlobalDefineUseDto> GetDirectCostUsages(Guid parentSectionId, Guid projectId, string globalDefineName, Regex regex)
        {
            // The id of this schedule-kind section; it becomes the parent of every item section
            // built in GetCostScheduleUsage.
            var sectionId = Guid.NewGuid();
            var scheduleType = "Direct Cost";

            // OfType drops any result value that does not implement
            // ICostScheduleItemCalculationResult, and ToArray reads the values only once.
            var scheduleItemResults = _directCostScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById.Values.OfType<ICostScheduleItemCalculationResult>().ToArray();
            var scheduleItemLookup = _directCostScheduleRepository.GetForRead(projectId).ItemsById;

            // ToHashSet removes repeated ids, so a cost estimate shared by several items is
            // requested once; with three items on estimates A, A and B, the query gets {A, B}.
            var costEstimateIdHashSet = scheduleItemLookup.Values.Select(i => i.CostEstimateId).ToHashSet();
            var itemCostEstimatesById = _directCostEstimatesQueryDomainService.GetCostEstimatesById(projectId, costEstimateIdHashSet);

            // The calculation result ids come from the item results, not the schedule items, and
            // are deduplicated the same way.
            var calcResultIdHashSet = scheduleItemResults.Select(i => i.CostEstimateCalculationResultId).ToHashSet();
            var costEstimateCalculationResultsById = _directCostEstimateCalculationResultsQueryDomainService.GetCostEstimateCalculationResultsById(projectId, calcResultIdHashSet);

            // The source value marks every activator in this branch as coming from the direct cost
            // schedule.
            var usages = GetCostScheduleUsage(scheduleItemLookup, scheduleItemResults, itemCostEstimatesById, costEstimateCalculationResultsById, globalDefineName, sectionId, regex, scheduleType, ProjectMessageSource.DirectCostSchedule);
            return GenerateSectionResult(sectionId, usages, scheduleType, parentSectionId);
        }

        private IEnumerable<GlobalDefineUseDto> GetOverheadCostUsages(Guid parentSectionId, Guid projectId, string globalDefineName, Regex regex)
        {
            // Same flow as the direct cost helper, using the overhead repositories, query services
            // and message source.
            var sectionId = Guid.NewGuid();
            var scheduleType = "Overhead Cost";

            var scheduleItemResults = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById.Values.OfType<ICostScheduleItemCalculationResult>().ToArray();
            var scheduleItemLookup = _overheadCostScheduleRepository.GetForRead(projectId).ItemsById;

            var costEstimateIdHashSet = scheduleItemLookup.Values.Select(i => i.CostEstimateId).ToHashSet();
            var itemCostEstimatesById = _overheadCostEstimatesQueryDomainService.GetCostEstimatesById(projectId, costEstimateIdHashSet);

            var calcResultIdHashSet = scheduleItemResults.Select(i => i.CostEstimateCalculationResultId).ToHashSet();
            var costEstimateCalculationResultsById = _overheadCostEstimateCalculationResultsQueryDomainService.GetCostEstimateCalculationResultsById(projectId, calcResultIdHashSet);

            var usages = GetCostScheduleUsage(scheduleItemLookup, scheduleItemResults, itemCostEstimatesById, costEstimateCalculationResultsById, globalDefineName, sectionId, regex, scheduleType, ProjectMessageSource.OverheadCostSchedule);
            return GenerateSectionResult(sectionId, usages, scheduleType, parentSectionId);
        }

        // Use of a Global Define in a Cost Schedule, through its Cost Estimate, would have to be on the Direct Cost Page or Overhead Cost page of a top level Shape Element, so doesn't need to call down into Type Definitions via Type Validations.
        private List<GlobalDefineUseDto> GetCostScheduleUsage<TCostScheduleItemType>(IDictionary<Guid, TCostScheduleItemType> scheduleItemLookup, IEnumerable<ICostScheduleItemCalculationResult> scheduleItemResults, IDictionary<Guid, IUpdatableCostEstimate> itemCostEstimatesById, IDictionary<Guid, ICostEstimateCalculationResult> costEstimateCalculationResultsById, string globalDefineName, Guid sectionId, Regex regularExpression, string scheduleType, ProjectMessageSource source) where TCostScheduleItemType : Domain.Interfaces.ICostScheduleItem
        {
            // Collects the item sections for one schedule kind; each item contributes its own
            // section under the schedule-kind section.
            var result = new List<GlobalDefineUseDto>();

            // Items are visited in the order of the calculation results, not by line number.
            scheduleItemResults.ForEach(itemResult =>
            {
                // An item result is tied to its schedule item by the same id; a result with no
                // matching schedule item is skipped.
                var scheduleItem = scheduleItemLookup.GetValueOrDefault(itemResult.Id);
                if (scheduleItem == null) return;
                // An item is kept if either check marks it as contributing. With
                // IsContributingItem false and ItemType Contributing, it is still analysed; it is
                // skipped only when both checks fail.
                if (!scheduleItem.IsContributingItem && scheduleItem.ItemType != CostScheduleItemType.Contributing) return;

                // Gathers the formula entry and the cost estimate line entries for this item
                // before they are grouped under the item section.
                var usageResult = new List<GlobalDefineUseDto>();

                // A same-named define of any other scope is a different value: the formula is not
                // reported, and the item's cost estimate is still checked below.
                if (itemResult.ReferencedDefines.TryGetValue(globalDefineName, out var referencedDefine) && referencedDefine.Scope == DefinedValueType.GlobalDefine)
                {
                    // The count is the number of regex matches in the item formula, so a define
                    // written twice counts as 2.
                    var usageCount = regularExpression.Matches(scheduleItem.Formula).Count;
                    // The entry's parent is the item result id, which is also the section id used
                    // at the end of this loop, so the formula entry sits under its item.
                    usageResult.Add(new GlobalDefineUseDto(Guid.NewGuid(), itemResult.Id, "Item Formula", usageCount, true)
                    {
                        ActivatorInfo = new ActivatorInfoDto(source, itemResult.Id, default, scheduleItem.LineNumber.ToString(), default)
                    });
                }

                // Built separately from the formula activator but with the same values, so any
                // usage found in cost estimate lines points back to this schedule item line.
                var itemActivator = new ActivatorInfoDto(source, itemResult.Id, default, scheduleItem.LineNumber.ToString(), default);
                // The cost estimate comes from the schedule item's CostEstimateId, but its
                // calculation result comes from the item result's own id field. An item missing
                // from either lookup gets no cost estimate entries.
                var itemCostEstimate = itemCostEstimatesById.GetValueOrDefault(scheduleItem.CostEstimateId);
                if (itemCostEstimate != null)
                {
                    var itemCostEstCalcResult = costEstimateCalculationResultsById.GetValueOrDefault(itemResult.CostEstimateCalculationResultId);
                    // Estimate lines are reported only when the estimate has at least one line and
                    // a calculation result was found; otherwise the item can show only its formula
                    // entry.
                    if (itemCostEstimate.Lines.Count() != 0 && itemCostEstCalcResult != null)
                    {
                        // ToDictionary keys the formulas by line number, so line numbers must be
                        // unique within an estimate or it throws.
                        usageResult.AddRange(GenerateCostEstimateResult(
                            itemResult.Id,
                            itemCostEstimate.Lines.ToDictionary(i => i.LineNumber, i => i.Formula),
                            itemCostEstCalcResult.LineResults,
                            globalDefineName,
                            regularExpression,
                            itemActivator));
                    }
                }


                result.AddRange(GenerateSectionResult(itemResult.Id, usageResult, $"{scheduleType} Item Line Number {scheduleItem.LineNumber}", sectionId));
            });

            return result;
        }
    }
}
