/*
 * Runs the code-flow calculation for one project. It loads the active cash-flow scenario, resource
 * usage, cash-flow results, code sets with their allocations, and resources with results, then
 * runs the code-flow calculator once per requested code set and collects that set's daily result
 * models. The models are turned into result entities through the injected factories and merged
 * with the stored results of code sets that were not recalculated. The merged set is written to
 * the code-flow results aggregate, which is loaded for write through the unit of work, and a fact
 * listing the requested ids is raised. Cancellation is checked between stages and inside the
 * loops, and a cancelled run returns before SetCodeFlowResults, so this method leaves the
 * aggregate unchanged. A missing active scenario, null cash-flow results or an empty code set list
 * also end the run early, with a verbose log and no fact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CodeFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CodeFlow;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.WebServices.Resource;
using Serilog;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeFlowCalculator
{
    [Calculates(ScheduledCalculationType.CodeFlow)]
    public class CodeFlowCalculationDomainService : DomainServiceThatWritesAggregates, IDoCalculations
    {
        private readonly ICashFlowResourceUsageRepository _cashFlowResourceUsageRepository;
        private readonly ICashFlowResultsRepository _cashFlowResultsRepository;
        private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;
        private readonly IResourceDtoDomainService _resourceDtoDomainService;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly ICodeFlowResultsRepository _codeFlowResultsRepository;
        private readonly ICodeSetAllocationsRepository _codeSetAllocationsRepository;
        private readonly ICodeSetRepository _codeSetRepository;
        private readonly ICodeFlowCalculator _codeFlowCalculator;
        private readonly CodeFlowDailyResult.Factory _codeFlowDailyResultFactory;
        private readonly CodeFlowScheduleItemResourceTypeDailyResult.Factory _codeFlowScheduleItemResourceTypeDailyResultFactory;

        public CodeFlowCalculationDomainService(IUnitOfWork unitOfWork,
                                                ICashFlowResourceUsageRepository cashFlowResourceUsageRepository,
                                                ICashFlowResultsRepository cashFlowResultsRepository,
                                                ICodeSetAllocationsRepository codeSetAllocationsRepository,
                                                ICashFlowScenariosRepository cashFlowScenariosRepository,
                                                IResourceDtoDomainService resourceDtoDomainService,
                                                IResourceScheduleRepository resourceScheduleRepository,
                                                ICodeFlowResultsRepository codeFlowResultsRepository,
                                                ICodeSetRepository codeSetRepository,
                                                ICodeFlowCalculator codeFlowCalculator,
                                                CodeFlowDailyResult.Factory codeFlowDailyResultFactory,
                                                CodeFlowScheduleItemResourceTypeDailyResult.Factory codeFlowScheduleItemResourceTypeDailyResultFactory) :
            base(unitOfWork)
        {
            _cashFlowResourceUsageRepository = cashFlowResourceUsageRepository;
            _cashFlowResultsRepository = cashFlowResultsRepository;
            _codeSetAllocationsRepository = codeSetAllocationsRepository;
            _cashFlowScenariosRepository = cashFlowScenariosRepository;
            _resourceDtoDomainService = resourceDtoDomainService;
            _resourceScheduleRepository = resourceScheduleRepository;
            _codeFlowResultsRepository = codeFlowResultsRepository;
            _codeSetRepository = codeSetRepository;
            _codeFlowCalculator = codeFlowCalculator;
            _codeFlowDailyResultFactory = codeFlowDailyResultFactory;
            _codeFlowScheduleItemResourceTypeDailyResultFactory = codeFlowScheduleItemResourceTypeDailyResultFactory;
        }

        public void Calculate(ProjectScheduledCalculationContext scheduledCalculationContext)
        {
            var activeScenario = _cashFlowScenariosRepository.GetForRead(scheduledCalculationContext.ProjectId).GetActiveScenario();

            if (activeScenario == null)
            {
                Log.Verbose("[CFCDS] - Calculate - Failed because no active scenario");
                return;
            }

            var cashFlowResourceUsageResults = _cashFlowResourceUsageRepository.GetForRead(scheduledCalculationContext.ProjectId);

            var cashFlowScenarioResults = _cashFlowResultsRepository.GetForRead(scheduledCalculationContext.ProjectId);

            var codeSetAllocationsResults = _codeSetAllocationsRepository.GetForRead(scheduledCalculationContext.ProjectId);

            // Indexed by code set id so the loop below can skip, in one lookup, any code set that
            // has no allocation record.
            var codeSetAllocationsResultsByCodeSetId = codeSetAllocationsResults.Items.ToDictionaryWithCapacity(i => i.CodeSetId, i => i);

            var codeSets = _codeSetRepository.GetForRead(scheduledCalculationContext.ProjectId);

            var codeSetsById = codeSets.Items.ToDictionaryWithCapacity(i => i.Id, i => i);

            var resourceSchedule = _resourceScheduleRepository.GetForRead(scheduledCalculationContext.ProjectId);

            // Resource DTOs with their results are built once and keyed by id, and every code
            // set's calculator context shares this map.
            var resourcesById = _resourceDtoDomainService
                .ToDtosWithResults(resourceSchedule.ItemsById.Values, scheduledCalculationContext.ProjectId)
                .ToDictionaryWithCapacity(i => i.Id, i => i);

            // The keys of this map decide which stored results are replaced, and every other
            // stored result is carried over unchanged.
            var resultsByCodeSetId = new Dictionary<Guid, ICollection<ICodeFlowDailyResultCalculationModel>>();

            ISet<Guid> idsToCalculate;
            // An empty Ids set means every code set in the project is recalculated. For example,
            // Ids {A} with code sets A and B computes only A.
            if (!scheduledCalculationContext.Ids.Any())
                idsToCalculate = codeSets.Items.Select(i => i.Id).ToHashSet();
            else
                idsToCalculate = scheduledCalculationContext.Ids;

            // This count is logged before the checks below, so it can appear even for a run that
            // then stops early.
            Log.Verbose($"[CFCDS] - Calculate - Calculating {idsToCalculate.Count} Code Sets");

            if (cashFlowScenarioResults.ItemsById == null)
            {
                Log.Verbose("[CFCDS] - Calculate - Failed because no cash flow scenario results");
                return;
            }

            if (codeSets.Items.None())
            {
                Log.Verbose("[CFCDS] - Calculate - Failed because no code sets");
                return;
            }

            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
                return;

            // An id with no matching code set or no allocation is skipped silently. Its stored
            // result is kept because it never enters resultsByCodeSetId, but the id is still
            // reported in the fact at the end.
            foreach (var codeSetId in idsToCalculate)
            {
                if (!codeSetsById.TryGetValue(codeSetId, out var codeSet))
                    continue;

                if (!codeSetAllocationsResultsByCodeSetId.TryGetValue(codeSetId, out var codeSetAllocationsResult))
                    continue;

                // A fresh context is built per code set, and the calculator fills
                // context.DailyResults from it.
                var context = new CodeFlowCalculatorContext(activeScenario,
                                                            cashFlowResourceUsageResults,
                                                            cashFlowScenarioResults,
                                                            codeSet,
                                                            codeSetAllocationsResult,
                                                            resourcesById,
                                                            scheduledCalculationContext.CancellationToken);

                _codeFlowCalculator.CalculateForCodeSet(context);

                // ToList copies the daily results into a new list, so what is stored here no
                // longer depends on the context.
                resultsByCodeSetId[codeSetId] = context.DailyResults.ToList();

                if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
                    return;
            }

            var codeFlowResults = _codeFlowResultsRepository.GetForWrite(scheduledCalculationContext.ProjectId, UnitOfWork);

            // Keeps stored results only for code sets not recalculated in this run. For example,
            // with A and B stored and only A recalculated, B is kept here and A is added by the
            // loop below. Stored entries whose code set no longer exists are kept as well.
            var resultsById = codeFlowResults
                .ItemsById
                .Values
                .Where(i => !resultsByCodeSetId.ContainsKey(i.Id))
                .ToDictionaryWithCapacity(i => i.Id, i => i);

            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
                return;

            foreach (var codeSetId in resultsByCodeSetId.Keys)
            {
                if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
                    return;

                // Each recalculated code set gets a new result object that replaces any earlier
                // one, rather than being merged into it.
                var codeFlowCodeSetResult = new CodeFlowCodeSetResult(codeSetId);
                foreach (var dailyResult in resultsByCodeSetId[codeSetId])
                {
                    if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
                        return;

                    // Each resource-type model becomes a result entity that carries its resource
                    // type together with both the value map and the cost map.
                    var resourceTypeDailyResults = dailyResult.ResourceTypeDailyResultByResourceType.Values.Select(i => _codeFlowScheduleItemResourceTypeDailyResultFactory.Invoke(i.ResourceType, i.ResourceValueByResourceId, i.CostResourceValueByResourceId)).Cast<ICodeFlowScheduleItemResourceTypeDailyResult>().ToList();

                    var codeFlowDailyResult = _codeFlowDailyResultFactory.Invoke(dailyResult.PeriodEndDate, dailyResult.PeriodNumber, dailyResult.CodeId, dailyResult.ScheduleItemId, resourceTypeDailyResults, dailyResult.Income, dailyResult.ClaimIncome);
                    codeFlowCodeSetResult.DailyResults.Add(codeFlowDailyResult);
                }

                // Written by key, so a code set that produced no daily results still replaces its
                // stored result with an empty one.
                resultsById[codeSetId] = codeFlowCodeSetResult;
            }

            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
                return;

            // The whole merged map is handed over at once, after the last cancellation check.
            codeFlowResults.SetCodeFlowResults(resultsById);

            // The fact lists every requested id, including any skipped above for lack of a code
            // set or allocation.
            DomainFacts.Raise(new CodeFlowResultsCalculatedFact(scheduledCalculationContext.ProjectId, idsToCalculate.ToArray()));
        }
    }
}
