/*
 * Gathers everything a code set resource usage calculation needs for one project and packs it into
 * one context object. Build reads the resource, direct cost, overhead cost, matrix, spread,
 * margin, estimated cost and cash flow data through repositories and query services. It filters
 * the direct and overhead schedule items down to those that contribute and are included in code
 * calculation, and wraps each in a calculation model. It then pairs the models with spread results
 * and hands everything to the nested context class. That class indexes the inputs by id and name
 * and collects project messages per calculator step while the calculation runs.
 */
using Calretec.ExpertEstimation.APIv2Models;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Helpers;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.CalculationModels;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Entities.MarginResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    /// <summary>
    /// Stateless apart from its injected dependencies, so one instance can build contexts for many
    /// projects; each Build call reads the project's data afresh and returns a new context.
    /// </summary>
    public class CodeSetResourceUsageCalculatorContextBuilder : ICodeSetResourceUsageCalculatorContextBuilder
    {
        /// <summary>
        /// Every dependency is only read from in Build and its helpers; none of the repositories
        /// are written to here.
        /// </summary>
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly ISpreadResultsRepository _spreadResultsRepository;
        private readonly IMatricesRepository _matricesRepository;
        private readonly IMatricesCalculationResultsRepository _matricesCalculationResultsRepository;
        private readonly IProjectRepository _projectRepository;
        private readonly IDirectCostEstimatesQueryDomainService _directCostEstimatesQueryDomainService;
        private readonly IOverheadCostEstimatesQueryDomainService _overheadCostEstimatesQueryDomainService;
        private readonly IDirectCostEstimateCalculationResultsQueryDomainService _directCostEstimateCalculationResultsQueryDomainService;
        private readonly IOverheadCostEstimateCalculationResultsQueryDomainService _overheadCostEstimateCalculationResultsQueryDomainService;
        private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;
        private readonly IEscalationItemResultsRepository _escalationRepository;
        private readonly IMarginResultsRepository _marginResultsRepository;
        private readonly IEstimatedCostsRepository _estimatedCostsRepository;
        private readonly ICodeSetProjectEstimatedCostsContextBuilder _codeSetProjectEstimatedCostsContextBuilder;
        private readonly IScheduleItemHelper _scheduleItemHelper;
        private readonly ICodeAllocationsContextBuilder _codeAllocationsContextBuilder;
        private readonly ICodeSetResourceUsageMarginCalculatorContextBuilder _codeSetResourceUsageMarginCalculatorContextBuilder;

        public CodeSetResourceUsageCalculatorContextBuilder(IResourceScheduleRepository resourceScheduleRepository, IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository, IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository, IDirectCostScheduleRepository directCostScheduleRepository, IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository, IOverheadCostScheduleRepository overheadCostScheduleRepository, ISpreadResultsRepository spreadResultsRepository, IMatricesRepository matricesRepository, IMatricesCalculationResultsRepository matricesCalculationResultsRepository, IProjectRepository projectRepository, IDirectCostEstimatesQueryDomainService directCostEstimatesQueryDomainService, IOverheadCostEstimatesQueryDomainService overheadCostEstimatesQueryDomainService, IDirectCostEstimateCalculationResultsQueryDomainService directCostEstimateCalculationResultsQueryDomainService, IOverheadCostEstimateCalculationResultsQueryDomainService overheadCostEstimateCalculationResultsQueryDomainService, ICashFlowScenariosRepository cashFlowScenariosRepository, IEscalationItemResultsRepository escalationRepository, IMarginResultsRepository marginResultsRepository, IEstimatedCostsRepository estimatedCostsRepository, ICodeSetProjectEstimatedCostsContextBuilder codeSetProjectEstimatedCostsContextBuilder, IScheduleItemHelper scheduleItemHelper, ICodeAllocationsContextBuilder codeAllocationsContextBuilder, ICodeSetResourceUsageMarginCalculatorContextBuilder codeSetResourceUsageMarginCalculatorContextBuilder)
        {
            _resourceScheduleRepository = resourceScheduleRepository;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _directCostScheduleRepository = directCostScheduleRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _spreadResultsRepository = spreadResultsRepository;
            _matricesRepository = matricesRepository;
            _matricesCalculationResultsRepository = matricesCalculationResultsRepository;
            _projectRepository = projectRepository;
            _directCostEstimatesQueryDomainService = directCostEstimatesQueryDomainService;
            _overheadCostEstimatesQueryDomainService = overheadCostEstimatesQueryDomainService;
            _directCostEstimateCalculationResultsQueryDomainService = directCostEstimateCalculationResultsQueryDomainService;
            _overheadCostEstimateCalculationResultsQueryDomainService = overheadCostEstimateCalculationResultsQueryDomainService;
            _cashFlowScenariosRepository = cashFlowScenariosRepository;
            _escalationRepository = escalationRepository;
            _marginResultsRepository = marginResultsRepository;
            _estimatedCostsRepository = estimatedCostsRepository;
            _codeSetProjectEstimatedCostsContextBuilder = codeSetProjectEstimatedCostsContextBuilder;
            _scheduleItemHelper = scheduleItemHelper;
            _codeAllocationsContextBuilder = codeAllocationsContextBuilder;
            _codeSetResourceUsageMarginCalculatorContextBuilder = codeSetResourceUsageMarginCalculatorContextBuilder;
        }

        /// <summary>
        /// The project id is passed to each repository and query service, and every read uses
        /// GetForRead. The result is a new context holding the filtered item models, lookups and
        /// options, plus the passed-through code set, cancellation token, accumulation level and
        /// calculation target. The context constructor throws if the code set has no misallocation
        /// code.
        /// </summary>
        public ICodeSetResourceUsageCalculatorContext Build(Guid projectId, CancellationToken cancellationToken, ICodeSet codeSet, int maxGroupResourceUsageAccumulationLevel, CodeAllocationCalculationTarget calculationTarget)
        {
            Log.Verbose("Code Allocation Calculation - CalculateCodeSetResourceUsage - GetForRead for required information");
            // The whole project snapshot is loaded up front so the context never goes back to the
            // repositories during the calculation.
            var sites = _resourceScheduleRepository.GetForRead(projectId);
            var calculationResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId);
            var directCostCalculationResults = _directCostScheduleCalculationResultsRepository.GetForRead(projectId);
            var directDirectCostSchedule = _directCostScheduleRepository.GetForRead(projectId);
            var overheadCostCalculationResults = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId);
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(projectId);
            // Despite the variable names, both matrix lookups are keyed by matrix name, not by id,
            // because the calculators resolve matrices by name.
            var matricesById = _matricesRepository.GetForRead(projectId).ItemsById.Values.ToDictionaryWithCapacity(m => m.Name, m => m);
            var matricesCalcResultsById = _matricesCalculationResultsRepository.GetForRead(projectId).ItemsById.Values.ToDictionaryWithCapacity(r => r.MatrixName, r => (IMatrixCalculationResult)r);
            // Only the project-level spread result is kept; later it supplies per-item spread
            // values for direct cost items only.
            var spreadResults = _spreadResultsRepository.GetForRead(projectId).ProjectSpreadResult;
            var project = _projectRepository.GetForRead(projectId);
            var marginResults = _marginResultsRepository.GetForRead(projectId);
            var estimatedCosts = _estimatedCostsRepository.GetForRead(projectId);

            // Only ids returned here can reach the context; items outside this set are dropped
            // before any other check in CreateDirectItemsForContext.
            var validDirectCostScheduleItemIds = _scheduleItemHelper.GetContributingItemIds(directDirectCostSchedule.ItemsById.Values.ToArray());
            var directCostResultsById = directCostCalculationResults.ItemsById;

            var validOverheadCostScheduleItemIds = _scheduleItemHelper.GetContributingItemIds(overheadCostSchedule.ItemsById.Values.ToArray());
            var overheadCostResultsById = overheadCostCalculationResults.ItemsById;

            // Direct and overhead estimates and their results are merged into single maps, so the
            // calculators can look up an estimate id without knowing which schedule it came from.
            var costEstimatesById = BuildCostEstimatesById(projectId);
            var costEstimatesCalcResultsById = BuildCostEstimateResultsById(projectId);

            // If there is no active cash flow scenario, or it has no options, a fresh default
            // options object is used instead of null, so the IsEscalationEnabled check below and
            // the context constructor always have an object to read.
            var escalationOptions = _cashFlowScenariosRepository.GetForRead(projectId).GetActiveScenario()?.ScenarioOptions?.EscalationOptions ?? new CashFlowScenarioEscalationOptions();
            IEscalationItemResults escalationResults;
            // When escalation is disabled the repository is not read at all; an empty results
            // object means every escalation lookup for an item yields no result.
            if (!escalationOptions.IsEscalationEnabled)
            {
                escalationResults = new EscalationItemResults();
            }
            else
            {
                escalationResults = GetEscalationResults(projectId);
            }

            // Resource results are passed to every item model as summaries keyed by resource id.
            var resourceResultsById = calculationResults.ItemsById.Values.ToDictionaryWithCapacity(k => k.Id, v => (IResourceCalculationResultSummary)v);

            // ToArray materialises the lazy queries once, so the same model instances are used for
            // the spread lookups below and stored in the context; enumerating the query twice
            // would construct a second set of models.
            var allDirectCostScheduleItemsForContext = CreateDirectItemsForContext(directDirectCostSchedule.ItemsById.Values, directCostResultsById, escalationResults, resourceResultsById, validDirectCostScheduleItemIds).ToArray();
            var allOverheadCostScheduleItemsForContext = CreateOverheadItemsForContext(overheadCostSchedule.ItemsById.Values, overheadCostResultsById, escalationResults, resourceResultsById, validOverheadCostScheduleItemIds).ToArray();

            // Built from the already filtered models, so spread data exists only for items that
            // made it into the context.
            var directCostSpreadResultsById = BuildDirectCostSpreadResultsById(allDirectCostScheduleItemsForContext, spreadResults);

            // Overhead items get spread entries with no values; see
            // BuildOverheadCostSpreadResultsById.
            var overheadCostSpreadResultsById = BuildOverheadCostSpreadResultsById(allOverheadCostScheduleItemsForContext);

            // Margin and estimated cost data are reshaped by their own builders before being
            // stored on the context.
            var marginResultsForContext = _codeSetResourceUsageMarginCalculatorContextBuilder.Build(marginResults.ProjectMarginResults);

            var estimatedCostsContext = _codeSetProjectEstimatedCostsContextBuilder.Build(estimatedCosts.ProjectEstimatedCosts);

            // The allocations context is derived from the code set alone, independent of the
            // project data loaded above.
            var codeAllocationsContext = _codeAllocationsContextBuilder.Build(codeSet);

            // The order of these arguments must match the constructor's parameter list; several
            // neighbouring parameters share the same type, so a swap would still compile.
            return new CodeSetResourceUsageCalculatorContext(projectId,
                cancellationToken,
                codeSet,
                allDirectCostScheduleItemsForContext,
                allOverheadCostScheduleItemsForContext,
                sites.ItemsById.Values.ToArray(),
                calculationResults.ItemsById.Values.ToArray(),
                matricesById,
                matricesCalcResultsById,
                directCostSpreadResultsById,
                overheadCostSpreadResultsById,
                project.CalculateResourceUnitsPerUnit,
                maxGroupResourceUsageAccumulationLevel,
                project.SpreadCalculatorSettings.CalculateResourceSellRateType,
                costEstimatesById,
                costEstimatesCalcResultsById,
                escalationOptions,
                marginResultsForContext,
                estimatedCostsContext,
                calculationTarget,
                codeAllocationsContext);
        }

        /// <summary>
        /// Produces one entry per overhead item with its id and all eleven value arguments null.
        /// Every overhead item in the context therefore has a spread entry, but it carries no
        /// spread values.
        /// </summary>
        private static Dictionary<Guid, ICostScheduleItemSpreadResultCalculationModel> BuildOverheadCostSpreadResultsById(IEnumerable<ICostScheduleItemCalculationModel> overheadCostItems)
            => overheadCostItems.Select(ohi => new CostScheduleItemSpreadResultCalculationModel(ohi.Id, null, null, null, null, null, null, null, null, null, null, null)).ToDictionaryWithCapacity(sr => sr.Id, sr => (ICostScheduleItemSpreadResultCalculationModel)sr);

        /// <summary>
        /// Items without an entry in DirectCostScheduleItemSpreadResultsById are skipped, so they
        /// get no spread model at all, and GetDirectCostSpreadResultForScheduleItemId returns the
        /// default for them rather than an empty model.
        /// </summary>
        private static Dictionary<Guid, ICostScheduleItemSpreadResultCalculationModel> BuildDirectCostSpreadResultsById(IEnumerable<ICostScheduleItemCalculationModel> directCostItems, ProjectSpreadResult spreadResults)
             => directCostItems.Where(dci => spreadResults.DirectCostScheduleItemSpreadResultsById.ContainsKey(dci.Id))
                                                        .Select(dci =>
                                                        {
                                                            // The indexer is reached only after the ContainsKey
                                                            // filter above has passed for this id.
                                                            var spreadResult = spreadResults.DirectCostScheduleItemSpreadResultsById[dci.Id];
                                                            // Each per-resource-type dictionary is copied into a
                                                            // new dictionary; the null-conditional operator
                                                            // keeps a missing source dictionary as null rather
                                                            // than an empty one. The arguments run in a fixed
                                                            // order: hidden item, overhead, risk and
                                                            // opportunity, pre-margin adjustment, margin and
                                                            // post-margin adjustment totals, then the four
                                                            // margin allocation maps, then the sell total.
                                                            return new CostScheduleItemSpreadResultCalculationModel(dci.Id,
                                                            spreadResult.HiddenItemSpread.TotalValuePerResourceType?.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                                                            spreadResult.OverheadSpread.TotalValuePerResourceType?.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                                                            spreadResult.RiskAndOpportunitySpread.TotalValuePerResourceType?.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                                                            spreadResult.PreMarginAdjustmentSpread.TotalValuePerResourceType?.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                                                            spreadResult.MarginSpread.TotalValuePerResourceType?.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                                                            spreadResult.PostMarginAdjustmentSpread.TotalValuePerResourceType?.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                                                            spreadResult.MarginSpread.AllocatedMargin?.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                                                            spreadResult.MarginSpread.AllocatedMarginFromResourcesWithSellRates?.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                                                            spreadResult.MarginSpread.AllocatedSpecificExtraMargin?.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                                                            spreadResult.MarginSpread.AllocatedSpecificOverrideMargin?.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                                                            spreadResult.SellTotal);
                                                        })
                                                        .ToDictionaryWithCapacity(sr => sr.Id, sr => (ICostScheduleItemSpreadResultCalculationModel)sr);

        /// <summary>
        /// Direct results are added first and overhead results second into one map keyed by
        /// estimate id.
        /// </summary>
        private Dictionary<Guid, ICostEstimateCalculationResult> BuildCostEstimateResultsById(Guid projectId)
        {
            var costEstimatesCalcReultsById = new Dictionary<Guid, ICostEstimateCalculationResult>();
            costEstimatesCalcReultsById.AddRange(_directCostEstimateCalculationResultsQueryDomainService.GetCostEstimateCalculationResultsById(projectId));
            costEstimatesCalcReultsById.AddRange(_overheadCostEstimateCalculationResultsQueryDomainService.GetCostEstimateCalculationResultsById(projectId));
            return costEstimatesCalcReultsById;
        }

        /// <summary>
        /// Same merge as BuildCostEstimateResultsById, for the estimates themselves.
        /// </summary>
        private Dictionary<Guid, IUpdatableCostEstimate> BuildCostEstimatesById(Guid projectId)
        {
            var costEstimatesById = new Dictionary<Guid, IUpdatableCostEstimate>();
            costEstimatesById.AddRange(_directCostEstimatesQueryDomainService.GetCostEstimatesById(projectId));
            costEstimatesById.AddRange(_overheadCostEstimatesQueryDomainService.GetCostEstimatesById(projectId));
            return costEstimatesById;
        }

        /// <summary>
        /// A missing stored result falls back to an empty results object, so callers can read
        /// ItemsById without a null check.
        /// </summary>
        private IEscalationItemResults GetEscalationResults(Guid projectId) => _escalationRepository.GetForRead(projectId) ?? new EscalationItemResults();

        /// <summary>
        /// A deferred LINQ pipeline: keep items whose id is in the contributing set, attach the
        /// item's calculation result and escalation result by id (each defaults when the id has no
        /// entry), keep those the helper includes in code calculation, and wrap the survivors in
        /// models. For example, a contributing item with no calculation result reaches
        /// IsIncludedInCodeCalculation with a default result, and the helper decides whether it
        /// stays. Nothing runs until the caller enumerates the result.
        /// </summary>
        private IEnumerable<IDirectCostScheduleItemCalculationModelCalculationModel> CreateDirectItemsForContext(ICollection<IDirectCostScheduleItem> items, IDictionary<Guid, IDirectCostScheduleItemCalculationResult> itemResults, IEscalationItemResults escalationResults, IDictionary<Guid, IResourceCalculationResultSummary> resourceResultsById, ISet<Guid> validDirectCostScheduleItemIds)
        {
            // Returning early here means escalationResults is never read when there are no items.
            if (items.IsNullOrEmpty()) return Array.Empty<IDirectCostScheduleItemCalculationModelCalculationModel>();
            var escalationResultsByItemId = escalationResults.ItemsById;

            // The anonymous wrapper objects only carry the item, its result and its escalation
            // result through to the final constructor call, hence the nested a.a access.
            return items.Where(costScheduleItem => validDirectCostScheduleItemIds.Contains(costScheduleItem.Id))
                        .Select(costScheduleItem => new { costScheduleItem, itemResult = itemResults.GetValueOrDefault(costScheduleItem.Id) })
                        .Select(a => new { a, escalationResult = escalationResultsByItemId.GetValueOrDefault(a.costScheduleItem.Id) })
                        .Where(a => _scheduleItemHelper.IsIncludedInCodeCalculation(a.a.costScheduleItem, a.a.itemResult))
                        .Select(a => new DirectCostScheduleItemCalculationModel(a.a.costScheduleItem, a.a.itemResult, a.escalationResult, resourceResultsById));
        }

        /// <summary>
        /// Mirrors CreateDirectItemsForContext step for step for overhead items, including the
        /// early return, the id filter, the default lookups and the inclusion check.
        /// </summary>
        private IEnumerable<IOverheadCostScheduleItemCalculationModel> CreateOverheadItemsForContext(ICollection<IOverheadCostScheduleItem> items, IDictionary<Guid, IOverheadCostScheduleItemCalculationResult> itemResults, IEscalationItemResults escalationResults, Dictionary<Guid, IResourceCalculationResultSummary> resourceResultsById, ISet<Guid> validOverheadCostScheduleItemIds)
        {
            if (items.IsNullOrEmpty()) return Array.Empty<IOverheadCostScheduleItemCalculationModel>();

            // Read after the empty check, as in the direct variant.
            var escalationResultsByItemId = escalationResults.ItemsById;

            return items.Where(costScheduleItem => validOverheadCostScheduleItemIds.Contains(costScheduleItem.Id))
                        .Select(costScheduleItem => new { costScheduleItem, itemResult = itemResults.GetValueOrDefault(costScheduleItem.Id) })
                        .Select(a => new { a, escalationResult = escalationResultsByItemId.GetValueOrDefault(a.costScheduleItem.Id) })
                        .Where(a => _scheduleItemHelper.IsIncludedInCodeCalculation(a.a.costScheduleItem, a.a.itemResult))
                        .Select(a => new OverheadCostScheduleItemCalculationModel(a.a.costScheduleItem, a.a.itemResult, a.escalationResult, resourceResultsById));
        }

        /// <summary>
        /// Owns the mutable state of one calculation run: CurrentStep, the messages recorded per
        /// step, the Matrices map and the CodeAllocationResults map. Everything else is fixed by
        /// the constructor.
        /// </summary>
        protected class CodeSetResourceUsageCalculatorContext : ICodeSetResourceUsageCalculatorContext
        {
            /// <summary>
            /// Messages are bucketed by the step that was current when they were added; a bucket
            /// exists only once something has been added for that step.
            /// </summary>
            private readonly IDictionary<CodeAllocationCalculatorStep, IList<ProjectMessage>> _projectMessagesByStep;

            public Guid ProjectId { get; }
            public CancellationToken CancellationToken { get; }
            public ICodeSet CodeSet { get; }
            public IDictionary<string, IUpdatableResource> ResourcesByName { get; }
            public IDictionary<Guid, IUpdatableResource> ResourcesById { get; }
            public IDictionary<string, IResourceCalculationResult> ResourceResultsByName { get; }
            public IDictionary<Guid, IResourceCalculationResultSummary> ResourceResultsById { get; }
            public IDictionary<string, IMatrixCalculationResult> MatrixResults { get; }
            public Dictionary<Guid, ICostScheduleItemSpreadResultCalculationModel> DirectCostSpreadResultsById { get; }
            public Dictionary<Guid, ICostScheduleItemSpreadResultCalculationModel> OverheadCostSpreadResultsById { get; }

            /// <summary>
            /// Flattens every step's messages into a new list on each access, so adding to the
            /// returned list does not change the context.
            /// </summary>
            public IList<ProjectMessage> ProjectMessages => _projectMessagesByStep.SelectMany(i => i.Value).ToList();
            public bool CalcResourceUnitsPerUnit { get; }
            public int MaxGroupResourceUsageAccumulationLevel { get; }
            public CalculateResourceSellRateMode ProjectSellRateMode { get; }
            public ICodeAllocationsContext AllocationsContext { get; }
            public ICode MisallocationCode { get; }
            public Dictionary<Guid, IUpdatableCostEstimate> CostEstimatesById { get; }
            public IDictionary<Guid, ICostEstimateCalculationResult> CostEstimateCalculationResultsById { get; }
            public IEnumerable<IUpdatableResource> Resources { get; }
            public ICodeSetResourceUsageMarginCalculatorContext MarginResults { get; }
            public ICodeSetProjectEstimatedCostsContext EstimatedCosts { get; }
            public CodeAllocationCalculationTarget CalculationTarget { get; }
            public IDictionary<Guid, ICostScheduleItemCalculationModel> DirectCostScheduleItemsById { get; }
            public IDictionary<Guid, ICostScheduleItemCalculationModel> OverheadCostScheduleItemsById { get; }
            public Guid? EscalationValueCodeId { get; }
            public CodeSetEscalationAllocationType EscalationType { get; }
            public bool EscalationIncludedInSell { get; }
            public ICodeSetCodeAllocationValue CalculationResult { get; }
            /// <summary>
            /// The only settable property; AddProjectMessages files messages under whatever value
            /// it holds, so callers must advance it before adding messages for a new step.
            /// </summary>
            public CodeAllocationCalculatorStep CurrentStep { get; set; }

            /// <summary>
            /// Filled from the matrices argument in the constructor; CodeAllocationResults starts
            /// empty for the calculators to fill.
            /// </summary>
            public Dictionary<string, IMatrix> Matrices { get; } = new Dictionary<string, IMatrix>();
            public Dictionary<Guid, ICodeAllocationResult> CodeAllocationResults { get; } = new Dictionary<Guid, ICodeAllocationResult>();

            /// <summary>
            /// Turns the item, resource and result arrays into lookups, copies the scalar settings,
            /// resolves the misallocation code and per-code-set escalation settings, and creates an
            /// empty calculation result for the code set.
            /// </summary>
            public CodeSetResourceUsageCalculatorContext(Guid projectId, CancellationToken cancellationToken, ICodeSet codeSet, IEnumerable<ICostScheduleItemCalculationModel> directCostScheduleItems, IEnumerable<ICostScheduleItemCalculationModel> overheadCostScheduleItems, IUpdatableResource[] resources, IResourceCalculationResult[] resourceResults, IDictionary<string, IMatrix> matrices, IDictionary<string, IMatrixCalculationResult> matrixResults, Dictionary<Guid, ICostScheduleItemSpreadResultCalculationModel> directCostSpreadResultsById, Dictionary<Guid, ICostScheduleItemSpreadResultCalculationModel> overheadCostSpreadResultsById, bool calcResourceUnitsPerUnit, int maxGroupResourceUsageAccumulationLevel, CalculateResourceSellRateMode projectSellRateMode, Dictionary<Guid, IUpdatableCostEstimate> costEstimatesById, IDictionary<Guid, ICostEstimateCalculationResult> costEstimateCalculationResultsById, ICashFlowScenarioEscalationOptions escalationOptions, ICodeSetResourceUsageMarginCalculatorContext marginResults, ICodeSetProjectEstimatedCostsContext estimatedCosts, CodeAllocationCalculationTarget calculationTarget, ICodeAllocationsContext codeAllocationsContext)
            {
                ProjectId = projectId;
                CancellationToken = cancellationToken;
                CodeSet = codeSet;
                // Each item model is indexed by its Id; Resources keeps the original array
                // alongside the name and id lookups built from it.
                DirectCostScheduleItemsById = directCostScheduleItems.ToDictionaryWithCapacity(k => k.Id, v => v);
                OverheadCostScheduleItemsById = overheadCostScheduleItems.ToDictionaryWithCapacity(k => k.Id, v => v);
                Resources = resources;
                ResourcesByName = resources.ToDictionaryWithCapacity(r => r.Name, r => r);
                ResourcesById = resources.ToDictionaryWithCapacity(r => r.Id, r => r);
                ResourceResultsByName = resourceResults.ToDictionaryWithCapacity(r => r.Name, r => r);
                // Built from the full results array passed in, with each result stored as its
                // summary interface.
                ResourceResultsById = resourceResults.ToDictionaryWithCapacity(r => r.Id, r => (IResourceCalculationResultSummary)r);
                Matrices.AddRange(matrices);
                MatrixResults = matrixResults;
                DirectCostSpreadResultsById = directCostSpreadResultsById;
                OverheadCostSpreadResultsById = overheadCostSpreadResultsById;
                _projectMessagesByStep = new Dictionary<CodeAllocationCalculatorStep, IList<ProjectMessage>>();
                CalcResourceUnitsPerUnit = calcResourceUnitsPerUnit;
                MaxGroupResourceUsageAccumulationLevel = maxGroupResourceUsageAccumulationLevel;
                ProjectSellRateMode = projectSellRateMode;
                AllocationsContext = codeAllocationsContext;
                // Must run after CodeSet is assigned, because GetMisallocationCode reads
                // CodeSet.Items.
                MisallocationCode = GetMisallocationCode();
                CostEstimatesById = costEstimatesById;
                CostEstimateCalculationResultsById = costEstimateCalculationResultsById;
                MarginResults = marginResults;
                EstimatedCosts = estimatedCosts;
                CalculationTarget = calculationTarget;
                // Picks the first escalation option entry whose CodeSetId matches this code set;
                // with no options or no match the three escalation properties fall back below.
                var codeSetEscalationOptions = escalationOptions?.CodeSetEscalationOptions?.FirstOrDefault(o => o.CodeSetId == codeSet.Id);
                EscalationIncludedInSell = escalationOptions?.IsEscalationIncludedInSellValues ?? false;
                // Without a matching entry the allocation type is the enum's default value and
                // EscalationValueCodeId is null.
                EscalationType = codeSetEscalationOptions?.EscalationAllocationType ?? default;
                EscalationValueCodeId = codeSetEscalationOptions?.AllocatedCodeId;

                CalculationResult = new CodeSetCodeAllocationValue(CodeSet);
                // Every context starts at NotStarted, so messages added before the first step
                // change are filed under that step.
                CurrentStep = CodeAllocationCalculatorStep.NotStarted;
            }

            /// <summary>
            /// SingleOrDefault throws its own exception if the code set marks more than one code as
            /// the misallocation code, and a null result is turned into an
            /// ExpertEstimationException. A context can therefore only be built for a code set with
            /// exactly one misallocation code.
            /// </summary>
            private ICode GetMisallocationCode()
            {
                var misallocationCode = CodeSet.Items.SingleOrDefault(c => c.IsMisallocationCode);
                if (misallocationCode == null) { throw new ExpertEstimationException("Misallocation code is missing. Calculation cannot proceed"); };
                return misallocationCode;
            }

            /// <summary>
            /// Returns the default for items that had no project spread result, as
            /// BuildDirectCostSpreadResultsById left them out.
            /// </summary>
            public ICostScheduleItemSpreadResultCalculationModel GetDirectCostSpreadResultForScheduleItemId(Guid id) => DirectCostSpreadResultsById.GetValueOrDefault(id);

            /// <summary>
            /// For any overhead item in the context this finds an entry, but all of its spread
            /// values are null.
            /// </summary>
            public ICostScheduleItemSpreadResultCalculationModel GetOverheadCostSpreadResultForScheduleItemId(Guid id) => OverheadCostSpreadResultsById.GetValueOrDefault(id);

            /// <summary>
            /// GetOrAdd creates the bucket for the current step on first use, then the messages are
            /// appended; repeated calls within one step accumulate in the same list.
            /// </summary>
            public void AddProjectMessages(List<ProjectMessage> projectMessages)
            {
                _projectMessagesByStep
                .GetOrAdd(CurrentStep, _ => new List<ProjectMessage>())
                .AddRange(projectMessages);
            }

            /// <summary>
            /// Single-message form of AddProjectMessages, filed under the same current step.
            /// </summary>
            public void AddProjectMessage(ProjectMessage projectMessageToAdd)
            {
                AddProjectMessages(new List<ProjectMessage>() { projectMessageToAdd });
            }

            /// <summary>
            /// Returns the default when the id matches neither a direct nor an overhead estimate in
            /// the merged map.
            /// </summary>
            public ICostEstimate GetCostEstimateById(Guid csiCostEstimateId) => CostEstimatesById.GetValueOrDefault(csiCostEstimateId);

            /// <summary>
            /// Looks up the merged direct and overhead results map; ids not in it return the
            /// default.
            /// </summary>
            public ICostEstimateCalculationResult GetCostEstimateCalculationResultById(Guid csiCostEstimateCalculationResultId) => CostEstimateCalculationResultsById.GetValueOrDefault(csiCostEstimateCalculationResultId);

            /// <summary>
            /// With no step argument, the current step is used. When a bucket exists, the stored
            /// list itself is returned, so adding to it records messages in the context. When none
            /// exists, a new empty list is returned that is not stored, so adding to it has no
            /// effect on the context.
            /// </summary>
            public IList<ProjectMessage> GetProjectMessagesForStep(CodeAllocationCalculatorStep? step = null)
                => _projectMessagesByStep.GetValueOrDefault(step ?? CurrentStep) ?? new List<ProjectMessage>();
        }
    }
}
