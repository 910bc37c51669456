/*
 * Computes the daily cash-flow results for a project's active cash-flow scenario and stores them
 * through the unit of work. Calculate reads the project, the direct and overhead cost schedules,
 * their calculation and spread results, and, when escalation is enabled, the escalation results.
 * It wraps each schedule item into a per-item calculation model and passes everything to a
 * code-set-based or item-based scenario calculator obtained from a factory. Both paths need
 * resource-usage results computed for the same active scenario, and without them nothing is
 * written. A shared message list goes to the calculators, and a unit-of-work callback later
 * replaces the CashFlow message source with its contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MarginResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CashFlowScenarios;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Metadata;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.CalculationModels;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.Contexts;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.ProgressClaimDateResolvers;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.CostPaymentProcessing;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.CostPaymentLag;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator
{
    /// <summary>
    /// Ties this class to the CashFlow scheduled calculation type, the same type Calculate looks
    /// for among the calculations that project messages prevent.
    /// </summary>
    [Calculates(ScheduledCalculationType.CashFlow)]
    public class CashFlowCalculatorDomainService : DomainServiceThatWritesAggregates, IDoCalculations
    {
        /// <summary>
        /// Every repository here is only read with GetForRead, except the cash-flow results
        /// repository.
        /// </summary>
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
        private readonly ISpreadResultsRepository _spreadResultsRepository;
        private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;
        /// <summary>
        /// The only repository opened with GetForWrite. The results aggregate is bound to
        /// UnitOfWork, so the arrays passed to SetDailyResults are stored as part of that unit of
        /// work.
        /// </summary>
        private readonly ICashFlowResultsRepository _cashFlowScenarioResultsRepository;
        private readonly IProjectRepository _projectRepository;
        private readonly ICodeSetAllocationsRepository _codeSetAllocationsRepository;
        private readonly ICashFlowResourceUsageRepository _cashFlowResourceUsageRepository;
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
        /// <summary>
        /// All registered progress-claim date resolvers with their metadata. Each calculation path
        /// selects the one whose Frequency equals the scenario's ProgressClaimFrequency, and Single
        /// throws if none or more than one matches.
        /// </summary>
        private readonly IEnumerable<Meta<IProgressClaimDateResolver, ProgressClaimDateMetadata>> _progressClaimDateResolvers;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private readonly IMarginResultsRepository _marginResultsRepository;
        /// <summary>
        /// Invoked once per calculation path run to get the calculator that turns the built context
        /// into daily results.
        /// </summary>
        private readonly ItemBasedCashFlowScenarioCalculator.Factory _itemBasedCashFlowScenarioCalculatorFactory;
        private readonly CodeBasedCashFlowScenarioCalculator.Factory _codeBasedCashFlowScenarioCalculatorFactory;
        private readonly ICostPaymentProcessingItemGenerator _costPaymentProcessingItemGenerator;
        private readonly ICostPaymentLagItemGenerator _costPaymentLagItemGenerator;
        private readonly IEscalationItemResultsRepository _escalationItemResultsRepository;
        
        /// <summary>
        /// One hundred years of 365.25 days each (100 × 365.25 = 36525), so leap days are counted.
        /// It is the longest span after the scenario start that is calculated.
        /// </summary>
        public const double DaysInOneHundredYears = 36525d;
        
        /// <summary>
        /// This list is passed by reference into both calculation contexts. The unit-of-work
        /// callback reads it only when it runs, so anything in the list at that moment is sent as
        /// the CashFlow messages.
        /// </summary>
        private readonly List<ProjectMessage> _projectMessages = new List<ProjectMessage>();

        /// <summary>
        /// Only stores the injected dependencies; the unit of work goes to the base class, which
        /// exposes it as UnitOfWork.
        /// </summary>
        public CashFlowCalculatorDomainService(
            IUnitOfWork unitOfWork,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
            ISpreadResultsRepository spreadResultsRepository,
            ICashFlowScenariosRepository cashFlowScenariosRepository,
            ICashFlowResultsRepository cashFlowScenarioResultsRepository,
            IProjectRepository projectRepository,
            ICodeSetAllocationsRepository codeSetAllocationsRepository,
            ICashFlowResourceUsageRepository cashFlowResourceUsageRepository,
            IProjectMessageManagementDomainService projectMessageManagementDomainService,
            IEnumerable<Meta<IProgressClaimDateResolver, ProgressClaimDateMetadata>> progressClaimDateResolvers,
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
            IMarginResultsRepository marginResultsRepository,
            ItemBasedCashFlowScenarioCalculator.Factory itemBasedCashFlowScenarioCalculatorFactory,
            CodeBasedCashFlowScenarioCalculator.Factory codeBasedCashFlowScenarioCalculatorFactory,
            ICostPaymentProcessingItemGenerator costPaymentProcessingItemGenerator,
            ICostPaymentLagItemGenerator costPaymentLagItemGenerator,
            IEscalationItemResultsRepository escalationItemResultsRepository)
            : base(unitOfWork)
        {
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _directCostScheduleRepository = directCostScheduleRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
            _spreadResultsRepository = spreadResultsRepository;
            _cashFlowScenariosRepository = cashFlowScenariosRepository;
            _cashFlowScenarioResultsRepository = cashFlowScenarioResultsRepository;
            _projectRepository = projectRepository;
            _codeSetAllocationsRepository = codeSetAllocationsRepository;
            _cashFlowResourceUsageRepository = cashFlowResourceUsageRepository;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
            _progressClaimDateResolvers = progressClaimDateResolvers;
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
            _marginResultsRepository = marginResultsRepository;
            _itemBasedCashFlowScenarioCalculatorFactory = itemBasedCashFlowScenarioCalculatorFactory;
            _codeBasedCashFlowScenarioCalculatorFactory = codeBasedCashFlowScenarioCalculatorFactory;
            _costPaymentProcessingItemGenerator = costPaymentProcessingItemGenerator;
            _costPaymentLagItemGenerator = costPaymentLagItemGenerator;
            _escalationItemResultsRepository = escalationItemResultsRepository;
        }

        /// <summary>
        /// Returns early without writing when a project message prevents CashFlow or no scenario is
        /// active. When the scenario spans more than 100 years, it clears the stored results
        /// instead. In every other case it builds inputs, picks a calculator by activity source and
        /// sets the results. It writes only if the chosen path produced results and cancellation
        /// has not been requested.
        /// </summary>
        public void Calculate(ProjectScheduledCalculationContext scheduledCalculationContext)
        {
            var projectId = scheduledCalculationContext.ProjectId;

            var project = _projectRepository.GetForRead(projectId);
            var cashFlowScenarios = _cashFlowScenariosRepository.GetForRead(projectId);
            var directCostSchedule = _directCostScheduleRepository.GetForRead(projectId);
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(projectId);
            var directCostScheduleCalculationResults =  _directCostScheduleCalculationResultsRepository.GetForRead(projectId);
            var overheadCostScheduleCalculationResults =  _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId);
            var resourceScheduleCalculationResults =  _resourceScheduleCalculationResultsRepository.GetForRead(projectId);
            var spreadResults = _spreadResultsRepository.GetForRead(projectId);

            // This check runs after all the reads above. If any existing project message prevents
            // CashFlow, the method stops with no write, no message update and no fact.
            if (_projectMessagesQueryDomainService.GetProjectMessages(scheduledCalculationContext.ProjectId).Any(pm => pm.CalculationsPrevented.Contains(ScheduledCalculationType.CashFlow)))
                return;

            // Only the first scenario marked active is used. With none active, the stored results
            // stay as they were.
            var activeScenario = cashFlowScenarios.Scenarios.FirstOrDefault(s => s.IsActive);
            if (activeScenario == null)
                return;

            // Stored results are replaced with an empty array rather than left unchanged. The
            // message callback is still registered before returning.
            if (IsProjectGreaterThanMaxAllowed(activeScenario))
            {
                var cashFlowScenarioResults = _cashFlowScenarioResultsRepository.GetForWrite(projectId, UnitOfWork);
                cashFlowScenarioResults.SetDailyResults(Array.Empty<CashFlowScenarioDailyResult>());
                UnitOfWork.AddProjectMessageUpdateCallback(() =>
                {
                    _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(projectId, ProjectMessageSource.CashFlow, _projectMessages.ToArray());
                });
                return;
            }
            
            // Single throws if the project's cash-flow settings hold no calendar, or more than
            // one, with the scenario's calendar id.
            var calendar = project.CashFlowSettings.Calendars.Single(c => c.Id == activeScenario.ScenarioOptions.CalendarId);

            // Flatten yields every node of the scenario, and only nodes of type Activity reach the
            // calculators. The size check above, by contrast, used every node.
            var activities = activeScenario.Flatten().Where(a => a.ActivityType == ActivityType.Activity).ToArray();

            var costPaymentProcessingItemCalculatedModelsById = _costPaymentProcessingItemGenerator.GenerateCostPaymentProcessingItemsForCalculation(projectId, activeScenario);
            var costPaymentLagItemCalculationModelsById = _costPaymentLagItemGenerator.GenerateCostPaymentLagItemsForCalculation(projectId, activeScenario);
            // When escalation is off, an empty results object is used, so the lookups per item
            // below find nothing and each item gets no escalation result.
            var escalationItemResults = new EscalationItemResults();
            if (activeScenario.ScenarioOptions.EscalationOptions.IsEscalationEnabled)
            {
                escalationItemResults = _escalationItemResultsRepository.GetForRead(projectId);
            }
            
            // Stays null if the chosen path has a missing prerequisite, which ends the method
            // below.
            CashFlowScenarioDailyResult[]? calculationResults = null;

            // Direct items carry calculation, spread and escalation results. Overhead items below
            // carry no spread result.
            var directItemsForCalculations = CreateDirectItemsForCashFlowCalculations(
                directCostSchedule.ItemsById.Values,
                directCostScheduleCalculationResults.ItemsById,
                spreadResults.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById,
                escalationItemResults);

            var overheadItemsForCalculations = CreateOverheadItemsForCashFlowCalculations(
                overheadCostSchedule.ItemsById.Values,
                overheadCostScheduleCalculationResults.ItemsById,
                escalationItemResults);
            
            // Opened before the calculation so that the current stored days can be handed to the
            // calculator context.
            var cashFlowResults = _cashFlowScenarioResultsRepository.GetForWrite(projectId, UnitOfWork);

            // Stored daily results are keyed by PeriodEndDate. The as cast gives null for any
            // stored result that is not a CashFlowScenarioDailyResult.
            var originalDailyResultsById = cashFlowResults.ItemsById.Values.ToDictionaryWithCapacity(result => result.PeriodEndDate, result => result as CashFlowScenarioDailyResult);
            
            // A CodeSet activity source uses the code-based path. Every other activity source uses
            // the item-based path.
            if (activeScenario.ActivitySource == ActivitySource.CodeSet)
            {
                calculationResults = CalculateCodeBasedCashFlow(scheduledCalculationContext, projectId, directItemsForCalculations, overheadItemsForCalculations, activeScenario,
                    activities, resourceScheduleCalculationResults, calendar, _projectMessages,
                    costPaymentProcessingItemCalculatedModelsById, costPaymentLagItemCalculationModelsById, originalDailyResultsById);
            }
            else
            {
                calculationResults = CalculateItemBasedCashFlow(
                    scheduledCalculationContext, projectId, directItemsForCalculations, overheadItemsForCalculations,
                    activities, resourceScheduleCalculationResults,
                    activeScenario, calendar, _projectMessages, costPaymentProcessingItemCalculatedModelsById,
                    costPaymentLagItemCalculationModelsById, originalDailyResultsById);
            }
            
            // A null result means no matching code-set allocation was found, or the resource-usage
            // results belong to another scenario or are empty. Stored results and messages then
            // stay untouched and no fact is raised.
            if (calculationResults == null)
                return;

            // Cancellation is checked only after the calculation has finished. A cancelled run
            // discards its results instead of writing partial data.
            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
                return;
            
            cashFlowResults.SetDailyResults(calculationResults);

            // The list is read only when the unit of work calls back, not now.
            UnitOfWork.AddProjectMessageUpdateCallback(() =>
            {
                _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(projectId, ProjectMessageSource.CashFlow, _projectMessages.ToArray());
            });
            
            // Raised only after new results are set and the callback is registered, so listeners
            // are told only about real changes.
            DomainFacts.Raise(new CashFlowScenarioResultsCalculatedFact(scheduledCalculationContext.ProjectId));
        }

        /// <summary>
        /// Builds one calculation model for each direct schedule item, keyed by that item's id.
        /// Results missing from a lookup come back as default, which is null for these interface
        /// types. For example, an item that has a calculation result but no spread entry gets a
        /// model with a null spread result.
        /// </summary>
        private IDictionary<Guid, IDirectCostScheduleItemForCashFlowCalculations> CreateDirectItemsForCashFlowCalculations(
            ICollection<IDirectCostScheduleItem> items, 
            IDictionary<Guid, IDirectCostScheduleItemCalculationResult> itemCalculationResults,
            IDictionary<Guid, IDirectCostScheduleItemSpreadResult> itemSpreadResultsById,
            IEscalationItemResults escalationResults)
        {
            var itemsForCalculations = new Dictionary<Guid, IDirectCostScheduleItemForCashFlowCalculations>();
            foreach (var item in items)
            {
                var itemCalculationResult = itemCalculationResults.GetValueOrDefault(item.Id);
                var spreadResult = itemSpreadResultsById.GetValueOrDefault(item.Id);
                var escalationItemResultsById = escalationResults.ItemsById.GetValueOrDefault(item.Id);

                var itemForCalculation = new DirectCostScheduleItemForCashFlowCalculations(item.LineNumber, itemCalculationResult, spreadResult, escalationItemResultsById);

                // Add throws on a duplicate key. Each key is the id of a distinct schedule item,
                // taken from the schedule's ItemsById values.
                itemsForCalculations.Add(item.Id, itemForCalculation);
            }

            return itemsForCalculations;
        }

        /// <summary>
        /// The same as the direct version, but without spread results, since only calculation and
        /// escalation results are looked up for overhead items.
        /// </summary>
        private IDictionary<Guid, ICostScheduleItemForCashFlowCalculations> CreateOverheadItemsForCashFlowCalculations(
            ICollection<IOverheadCostScheduleItem> items, 
            IDictionary<Guid, IOverheadCostScheduleItemCalculationResult> itemCalculationResults,
            IEscalationItemResults escalationResult)
        {
            var itemsForCalculations = new Dictionary<Guid, ICostScheduleItemForCashFlowCalculations>();
            foreach (var item in items)
            {
                var itemCalculationResult = itemCalculationResults.GetValueOrDefault(item.Id);
                var escalationItemResultsById = escalationResult.ItemsById.GetValueOrDefault(item.Id);

                var itemForCalculation = new OverheadCostScheduleItemForCashFlowCalculations(item.LineNumber, itemCalculationResult, escalationItemResultsById);

                itemsForCalculations.Add(item.Id, itemForCalculation);
            }

            return itemsForCalculations;
        }

        /// <summary>
        /// The deadline is the scenario start plus 36525 days, or today plus 36525 days when the
        /// scenario has no date range. For example, a start of 1 Jan 2020 gives a deadline of 1 Jan
        /// 2120, so a latest finish of 2 Jan 2120 returns true.
        /// </summary>
        private bool IsProjectGreaterThanMaxAllowed(CashFlowScenario activeScenario)
        {
            var startDate = activeScenario.TryGetDateRange(out var dateRange) ? dateRange.StartDate : DateTime.Today;

            var calculationDeadline = startDate.AddDays(DaysInOneHundredYears);
            
            // The maximum is taken over every flattened node, not just Activity nodes. If there
            // are no nodes, the current time is compared with the deadline instead.
            var activitiesMaxFinishDate = activeScenario.Flatten().Any() ? activeScenario.Flatten().Max(a => a.FinishDate) : DateTime.Now;

            return activitiesMaxFinishDate > calculationDeadline;
        }

        /// <summary>
        /// Returns null when the code set has no allocation, or when the resource usage is missing
        /// or was computed for a different scenario. Otherwise it builds a code-based context that
        /// also carries the allocation items, and returns the calculator's output as an array.
        /// </summary>
        private CashFlowScenarioDailyResult[]? CalculateCodeBasedCashFlow(
            ProjectScheduledCalculationContext scheduledCalculationContext,
            Guid projectId,
            IDictionary<Guid, IDirectCostScheduleItemForCashFlowCalculations> directItemsById,
            IDictionary<Guid, ICostScheduleItemForCashFlowCalculations> overheadItemsById,
            CashFlowScenario activeScenario,
            IActivity[] activities,
            ResourceScheduleCalculationResults resources,
            ICalendar calendar,
            IList<ProjectMessage> projectMessages, 
            IDictionary<Guid, ICostPaymentProcessingItemCalculationModel> costPaymentProcessingCalculationModelsById,
            IDictionary<Guid, ICostPaymentLagItemCalculationModel> costPaymentLagItemCalculationModelsById,
            Dictionary<DateTime, CashFlowScenarioDailyResult> originalDailyResultsById)
        {
            // Takes the first allocation whose CodeSetId matches the scenario's code set. If none
            // matches, there is nothing to spread by code.
            var codeSetAllocationResult = _codeSetAllocationsRepository.GetForRead(projectId).Items.FirstOrDefault(cs => cs.CodeSetId == activeScenario.CodeSetId);
            if (codeSetAllocationResult == null)
                return null;
            
            // Throws if no resolver, or more than one, is registered for the scenario's
            // progress-claim frequency.
            var progressClaimResolver = _progressClaimDateResolvers.Single(r => r.Metadata.Frequency == activeScenario.ScenarioOptions.ProgressClaimFrequency);

            var cashFlowResourceUsageResults = _cashFlowResourceUsageRepository.GetForRead(projectId);
            
            // Resource usage is stored for a single scenario id. Results computed for another
            // scenario, or an empty set, are not used, and null is returned.
            if (cashFlowResourceUsageResults.CashFlowScenarioId != activeScenario.Id || !cashFlowResourceUsageResults.ItemsById.Any())
                return null;

            var marginResult = _marginResultsRepository.GetForRead(scheduledCalculationContext.ProjectId);
            // The margin passed to the context is only the project-level total, not margins per
            // item.
            var projectClientMargin = marginResult.ProjectMarginResults.ProjectTotal;
            
            // Resource usage is keyed by PeriodEndDate, the same key used for the stored daily
            // results.
            var context = new CodeBasedCashFlowCalculationContext(
                scheduledCalculationContext,
                cashFlowResourceUsageResults.ItemsById.Values.ToDictionaryWithCapacity(dr => dr.PeriodEndDate, dr => dr),
                activeScenario,
                activities,
                resources.ItemsById,
                activeScenario.ScenarioOptions,
                calendar,
                projectMessages,
                codeSetAllocationResult.Items,
                progressClaimResolver.Value,
                projectClientMargin,
                costPaymentProcessingCalculationModelsById,
                costPaymentLagItemCalculationModelsById,
                directItemsById,
                overheadItemsById,
                originalDailyResultsById);
            
            
            // ToArray materialises the calculator's output before it is returned to Calculate.
            var calculator = _codeBasedCashFlowScenarioCalculatorFactory.Invoke();
            return calculator.Calculate(context).ToArray();
        }

        /// <summary>
        /// Matches the code-based path except that it needs no code-set allocation. Null therefore
        /// means only that the resource usage is missing or belongs to another scenario.
        /// </summary>
        private CashFlowScenarioDailyResult[]? CalculateItemBasedCashFlow(
            ProjectScheduledCalculationContext scheduledCalculationContext,
            Guid projectId,
            IDictionary<Guid, IDirectCostScheduleItemForCashFlowCalculations> directItemsById,
            IDictionary<Guid, ICostScheduleItemForCashFlowCalculations> overheadItemsById,
            IActivity[] activities,
            ResourceScheduleCalculationResults resources,
            CashFlowScenario activeScenario,
            ICalendar calendar,
            IList<ProjectMessage> projectMessages,
            IDictionary<Guid, ICostPaymentProcessingItemCalculationModel> costPaymentProcessingItemCalculationModelsById,
            IDictionary<Guid, ICostPaymentLagItemCalculationModel> costPaymentLagItemCalculationModelsById,
            Dictionary<DateTime, CashFlowScenarioDailyResult> originalDailyResultsById)
        {
            // Throws if no resolver, or more than one, is registered for the scenario's
            // progress-claim frequency.
            var progressClaimResolver = _progressClaimDateResolvers.Single(r => r.Metadata.Frequency == activeScenario.ScenarioOptions.ProgressClaimFrequency);
            var cashFlowResourceUsageResults = _cashFlowResourceUsageRepository.GetForRead(projectId);
            
            // Returns null when the resource-usage results were computed for a different scenario,
            // or when they hold no items.
            if (cashFlowResourceUsageResults.CashFlowScenarioId != activeScenario.Id || !cashFlowResourceUsageResults.ItemsById.Any())
                return null;
            
            // The margin passed to the context is only the project-level total, not margins per
            // item.
            var marginResult = _marginResultsRepository.GetForRead(scheduledCalculationContext.ProjectId);
            var projectClientMargin = marginResult.ProjectMarginResults.ProjectTotal;

            // The context holds the same inputs as the code-based one, minus the code-set
            // allocation items.
            var context = new ItemBasedCashFlowScenarioCalculationContext(
                scheduledCalculationContext,
                cashFlowResourceUsageResults.ItemsById.Values.ToDictionaryWithCapacity(dr => dr.PeriodEndDate, dr => dr),
                activeScenario,
                activities,
                resources.ItemsById,
                activeScenario.ScenarioOptions,
                calendar,
                projectMessages,
                progressClaimResolver.Value,
                projectClientMargin,
                costPaymentProcessingItemCalculationModelsById,
                costPaymentLagItemCalculationModelsById,
                directItemsById,
                overheadItemsById,
                originalDailyResultsById);

            // ToArray materialises the calculator's output before it is returned to Calculate.
            var calculator = _itemBasedCashFlowScenarioCalculatorFactory.Invoke();
            return calculator.Calculate(context).ToArray();
        }
    }
}
