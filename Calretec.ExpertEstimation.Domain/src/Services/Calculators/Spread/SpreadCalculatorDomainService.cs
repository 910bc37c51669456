/*
 * Computes the spread result for one project and stores it. Calculate first reads all source data:
 * the project, resource schedule and its results, matrices, estimated costs, margins, spread
 * groups, and the direct and overhead schedules with their results. It packs this data into a
 * SpreadCalculatorContext and passes that context to ISpreadCalculator. The outcome is written to
 * the spread-results aggregate through the unit of work, and a callback is registered that
 * replaces the project's Spread-sourced messages. Escalation results are included only when the
 * active cash flow scenario enables escalation and includes it in sell values. Cancellation, or a
 * project message that blocks Spread, ends the run before anything is written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MarginResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Dtos.TakeOffSets.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    /// <summary>
    /// The attribute ties this class to ScheduledCalculationType.Spread. Writes go through the
    /// UnitOfWork that the constructor passes to the base class.
    /// </summary>
    [Attributes.Calculates(ScheduledCalculationType.Spread)]
    public class SpreadCalculatorDomainService : DomainServiceThatWritesAggregates, IDoCalculations
    {
        private readonly IProjectRepository _projectRepository;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly IMatricesRepository _matricesRepository;
        private readonly IMatricesCalculationResultsRepository _matricesCalculationResultsRepository;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
        private readonly ISpreadGroupsRepository _spreadGroupsRepository;
        private readonly IEstimatedCostsRepository _estimatedCostsRepository;
        private readonly IMarginResultsRepository _marginResultsRepository;
        private readonly ISpreadResultsRepository _spreadResultsRepository;
        /// <summary>
        /// Two formula factories differ only in context type: this one works on item spread
        /// contexts, and the next one on item result contexts. Both go into
        /// SpreadCalculatorContext, with the result factory placed before the spread factory.
        /// </summary>
        private readonly IFormulaFactory<CalculationContexts.DirectCostScheduleItemSpreadCalculationContext> _formulaFactoryForSpread;
        private readonly IFormulaFactory<CalculationContexts.DirectCostScheduleItemCalculationContext> _formulaFactoryForResult;
        private readonly ISpreadCalculator _spreadCalculator;
        private readonly IGlobalDefineListRepository _globalDefineListRepository;
        private readonly ITakeOffDefinesQueryDomainService _takeOffDefinesQueryDomainService;
        /// <summary>
        /// The clock is a delegate that is passed into the spread context, not read here, so the
        /// calculator gets its time from whatever source is injected.
        /// </summary>
        private readonly Func<DateTimeOffset> _systemTime;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
        private readonly ICashFlowScenarioQueryDomainService _cashFlowScenarioQueryDomainService;
        private readonly IEscalationItemResultsRepository _escalationItemResultsRepository;

        /// <summary>
        /// Stores each dependency as given and does no other work, so construction reads nothing
        /// from any repository.
        /// </summary>
        public SpreadCalculatorDomainService(
            IUnitOfWork unitOfWork,
            IProjectRepository projectRepository,
            IResourceScheduleRepository resourceScheduleRepository,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
            IMatricesRepository matricesRepository,
            IMatricesCalculationResultsRepository matricesCalculationResultsRepository,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
            ISpreadGroupsRepository spreadGroupsRepository,
            IEstimatedCostsRepository estimatedCostsRepository,
            IMarginResultsRepository marginResultsRepository,
            ISpreadResultsRepository spreadResultsRepository,
            IFormulaFactory<CalculationContexts.DirectCostScheduleItemSpreadCalculationContext> formulaFactoryForSpread,
            IFormulaFactory<CalculationContexts.DirectCostScheduleItemCalculationContext>
                formulaFactoryForResult, ISpreadCalculator spreadCalculator,
            IGlobalDefineListRepository globalDefineListRepository,
            ITakeOffDefinesQueryDomainService takeOffDefinesQueryDomainService,
            Func<DateTimeOffset> systemTime,
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
            IProjectMessageManagementDomainService projectMessageManagementDomainService,
            ICashFlowScenarioQueryDomainService cashFlowScenarioQueryDomainService, IEscalationItemResultsRepository escalationItemResultsRepository) : base(unitOfWork)
        {
            _projectRepository = projectRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _matricesRepository = matricesRepository;
            _matricesCalculationResultsRepository = matricesCalculationResultsRepository;
            _directCostScheduleRepository = directCostScheduleRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
            _spreadGroupsRepository = spreadGroupsRepository;
            _estimatedCostsRepository = estimatedCostsRepository;
            _marginResultsRepository = marginResultsRepository;
            _spreadResultsRepository = spreadResultsRepository;
            _formulaFactoryForSpread = formulaFactoryForSpread;
            _formulaFactoryForResult = formulaFactoryForResult;
            _spreadCalculator = spreadCalculator;
            _globalDefineListRepository = globalDefineListRepository;
            _takeOffDefinesQueryDomainService = takeOffDefinesQueryDomainService;
            _systemTime = systemTime;
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
            _cashFlowScenarioQueryDomainService = cashFlowScenarioQueryDomainService;
            _escalationItemResultsRepository = escalationItemResultsRepository;
        }

        /// <summary>
        /// The order matters. Load all inputs, check cancellation and blocking messages, build the
        /// context, run the calculator, check cancellation again, then write. An early return at
        /// either check leaves the stored spread results and Spread messages as they were.
        /// </summary>
        public void Calculate(ProjectScheduledCalculationContext scheduledCalculationContext)
        {
            var projectId = scheduledCalculationContext.ProjectId;
            var project = _projectRepository.GetForRead(projectId);
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId);
            var resourceScheduleCalculationResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId);
            // Matrices and spread groups are copied to arrays, so the calculator sees a fixed
            // snapshot of the loaded aggregates.
            var matrices = _matricesRepository.GetForRead(projectId).ItemsById.Values.ToArray();
            var matricesCalculationResults = _matricesCalculationResultsRepository.GetForRead(projectId);
            var projectCosts = _estimatedCostsRepository.GetForRead(projectId).ProjectEstimatedCosts;
            var marginResults = _marginResultsRepository.GetForRead(projectId).ProjectMarginResults;
            var spreadGroups = this._spreadGroupsRepository.GetForRead(projectId).Items.ToArray();

            // ActiveCashFlowScenario can be null when the project has no active scenario; the next
            // condition checks for that before reading any options.
            var activeScenario = _cashFlowScenarioQueryDomainService
                .GetActiveScenario(new RequestBase<GetActiveCashFlowScenarioRequest>(
                    new GetActiveCashFlowScenarioRequest()
                    {
                        ProjectId = projectId
                    })).ActiveCashFlowScenario;

            // Both flags must equal true. For example, a scenario with escalation enabled but not
            // included in sell values gives false, and no escalation figures are loaded.
            var applyEscalation = activeScenario != null
                 && activeScenario.ScenarioOptions.EscalationOptions.IsEscalationEnabled == true
                 && activeScenario.ScenarioOptions.EscalationOptions.IsEscalationIncludedInSellValues == true;

            // Even when escalation applies, a null from the repository is replaced by an empty
            // EscalationItemResults. The per-item lookups later always have an object to query and
            // simply find no entry.
            var escalationResult = applyEscalation
                ? _escalationItemResultsRepository.GetForRead(projectId) ?? new EscalationItemResults()
                : new EscalationItemResults();

            // This check runs after the reads and before the costly context build and calculation,
            // so a cancelled run ends without writing.
            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
            {
                return;
            }

            // A message from any source that lists Spread in CalculationsPrevented is enough to
            // skip the run. Earlier results and Spread messages stay in place.
            if (_projectMessagesQueryDomainService.GetProjectMessages(projectId).Any(pm => pm.CalculationsPrevented.Contains(ScheduledCalculationType.Spread)))
            {
                return;
            }

            var projectTaxInformation = project.ToTaxInformationDto();

            // Resource results are keyed by resource id and typed as summaries. The schedule item
            // wrappers get this dictionary so they can look up resource figures by id.
            var resourceScheduleResults = resourceScheduleCalculationResults.ItemsById.Values
                .ToDictionaryWithCapacity(k => k.Id, v => (IResourceCalculationResultSummary)v);

            // Resources are split by whether SellRate has a value, so each base resource id lands
            // in exactly one of the two arrays. Both arrays are passed to every direct and
            // overhead item wrapper.
            var resourceIdsWithSellRates = resourceSchedule
                .GetResourcesOfType<IBaseResource>()
                .Where(r => r.SellRate.HasValue)
                .Select(r => r.Id).ToArray();

            var resourceIdsWithoutSellRates = resourceSchedule
                .GetResourcesOfType<IBaseResource>()
                .Where(r => r.SellRate.HasValue == false)
                .Select(r => r.Id).ToArray();

            // Arguments are positional and several share a type. Global and take-off variables are
            // both GlobalVariables, and the two formula factories differ only by context. Keep
            // this order in line with the SpreadCalculatorContext constructor. The direct and
            // overhead item builders run here, so their repository reads happen during this call.
            var spreadContext = new SpreadCalculatorContext(
                projectId,
                scheduledCalculationContext.CancellationToken,
                _systemTime,
                project.SpreadCalculatorSettings,
                GetGlobalVariables(projectId),
                GetTakeOffVariables(projectId),
                project.ProjectUserColumns.ScheduleUserColumns.ToArray(),
                resourceSchedule.GetResourcesOfType<IBaseResource>().ToArray(),
                resourceScheduleCalculationResults.ItemsById.Values.OfType<IBaseResourceCalculationResult>()
                    .ToArray(),
                CreateDirectCostScheduleSpreadItems(projectId, escalationResult, resourceScheduleResults,
                    resourceIdsWithSellRates, resourceIdsWithoutSellRates),
                CreateOverheadCostScheduleSpreadItems(projectId, escalationResult, resourceScheduleResults,
                    resourceIdsWithSellRates, resourceIdsWithoutSellRates),
                spreadGroups,
                resourceSchedule.GetResourcesOfType<IGroupResource>().ToArray(),
                marginResults,
                projectCosts,
                matrices,
                matricesCalculationResults,
                _formulaFactoryForResult,
                _formulaFactoryForSpread,
                projectTaxInformation,
                applyEscalation);

            // The calculator gets everything through the context. It may add entries to
            // spreadContext.ProjectMessages, and those are read later when messages are published.
            var spreadCalculatorResult = _spreadCalculator.Calculate(spreadContext);

            // A cancellation during the calculation throws away the computed result. Nothing is
            // stored and the message callback is never registered.
            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
            {
                return;
            }

            // GetForWrite enlists the spread-results aggregate in UnitOfWork. The project result
            // is set on it here and is persisted only with that unit of work.
            _spreadResultsRepository.GetForWrite(projectId, UnitOfWork)
                .SetProjectSpreadResult(projectId, spreadCalculatorResult);
            // The message replacement is deferred to a callback. ToArray sits inside the lambda,
            // so the messages are copied when the callback runs, not at this line. All
            // Spread-source messages are swapped for that copy, so an empty list removes the
            // earlier ones.
            UnitOfWork.AddProjectMessageUpdateCallback(() =>
                _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(projectId,
                    ProjectMessageSource.Spread,
                    spreadContext.ProjectMessages.ToArray()));
        }

        /// <summary>
        /// Copies each global define into a new GlobalVariables: name, value, description and
        /// reference. An empty define list gives an empty set of variables.
        /// </summary>
        private GlobalVariables GetGlobalVariables(Guid projectId)
        {
            var globalDefineList = _globalDefineListRepository.GetForRead(projectId);
            var globalVariables = new GlobalVariables();

            foreach (var globalDefine in globalDefineList.Items)
            {
                globalVariables.SetValue(globalDefine.Name, globalDefine.Value, globalDefine.Description,
                    globalDefine.Reference);
            }

            return globalVariables;
        }

        /// <summary>
        /// Builds a separate GlobalVariables from the take-off defines with no reference, so
        /// take-off variables reach the context apart from the global defines.
        /// </summary>
        private GlobalVariables GetTakeOffVariables(Guid projectId)
        {
            var takeOffDefineListResponse = _takeOffDefinesQueryDomainService.GetTakeOffDefines(projectId);
            var globalVariables = new GlobalVariables();

            foreach (var takeOffDefineDto in takeOffDefineListResponse.TakeOffDefineList.TakeOffDefines)
            {
                globalVariables.SetValue(takeOffDefineDto.Name, takeOffDefineDto.Value, takeOffDefineDto.Description);
            }

            return globalVariables;
        }

        /// <summary>
        /// Wraps every direct cost schedule item with three things found by item id: its
        /// calculation result, its escalation result, and the shared resource data.
        /// GetValueOrDefault gives null when an id has no result or no escalation entry, so
        /// wrappers must accept missing results.
        /// </summary>
        private IEnumerable<IDirectScheduleItemForSpreadCalculations> CreateDirectCostScheduleSpreadItems(
            Guid projectId,
            IEscalationItemResults escalationResult,
            Dictionary<Guid, IResourceCalculationResultSummary> resourceScheduleResults,
            Guid[] resourceIdsWithSellRates,
            Guid[] resourceIdsWithoutSellRates)
        {

            // Only the item values are used. Ids are taken from each item, not from the dictionary
            // keys.
            var directSchedule = this._directCostScheduleRepository.GetForRead(projectId);
            var schedulesById = directSchedule.ItemsById.Values;

            var directCostScheduleItemCalculationResultsById =
                _directCostScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById;

            // The cast exposes ItemsById through the escalation shard interface. Calculate always
            // passes an EscalationItemResults, and an empty one makes every escalation lookup
            // return null. ToArray builds all wrappers now, before the context is created.
            var directSpreadItems = schedulesById
                .Select(i => new DirectCostScheduleItemForSpread(
                    i,
                    directCostScheduleItemCalculationResultsById.GetValueOrDefault(i.Id),
                    ((IShardOwner<IEscalationScheduleItemResult>)escalationResult)?.ItemsById.GetValueOrDefault(i.Id),
                    resourceScheduleResults,
                    resourceIdsWithSellRates,
                    resourceIdsWithoutSellRates
                    ))
                .ToArray();

            return directSpreadItems;
        }

        /// <summary>
        /// Follows the direct builder's pattern for overhead items, but returns the less specific
        /// IScheduleItemForSpreadCalculations that the context takes for overhead entries.
        /// </summary>
        private IEnumerable<IScheduleItemForSpreadCalculations> CreateOverheadCostScheduleSpreadItems(
            Guid projectId,
            IEscalationItemResults escalationResult,
            Dictionary<Guid, IResourceCalculationResultSummary> resourceScheduleResults,
            Guid[] resourceIdsWithSellRates,
            Guid[] resourceIdsWithoutSellRates)
        {
            // The overhead items are copied to an array before mapping, so the wrappers are built
            // from one snapshot of the aggregate's values.
            var overheadSchedule = _overheadCostScheduleRepository.GetForRead(projectId);
            var overheadSchedules = overheadSchedule.ItemsById.Values.ToArray();

            var overheadCostScheduleItemCalculationResultsById =
                _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById;

            // Each overhead item is paired with its result and escalation entry by id. Either one
            // is null when absent, as in the direct builder. The resource dictionary and the
            // sell-rate arrays are shared by reference with the direct wrappers.
            var overheadSpreadItems = overheadSchedules.Select(i => new OverheadCostScheduleItemForSpread(
                i,
                overheadCostScheduleItemCalculationResultsById.GetValueOrDefault(i.Id),
                ((IShardOwner<IEscalationScheduleItemResult>)escalationResult)?.ItemsById.GetValueOrDefault(i.Id),
                resourceScheduleResults,
                resourceIdsWithSellRates,
                resourceIdsWithoutSellRates
                )).ToArray();

            return overheadSpreadItems;
        }
    }
}
