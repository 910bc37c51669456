using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CashFlowResourceUsage;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.CashFlow;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowResourceUsage
{
    /// <summary>
    /// Domain service responsible for calculating cash flow resource usage for projects.
    /// </summary>
    /// <remarks>
    /// This service orchestrates the calculation of resource usage based on the project's active cash flow scenario
    /// and its associated direct and overhead cost schedules. It leverages different calculators
    /// to handle both item-based and code-based cash flow resource usage calculations.
    /// </remarks>
    [Calculates(ScheduledCalculationType.PreEscalationCashFlowResourceUsage)]
    [Calculates(ScheduledCalculationType.CashFlowResourceUsage)]
    public class CashFlowResourceUsageCalculationDomainService : DomainServiceThatWritesAggregates, IDoCalculations
    {
        private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;
        private readonly IProjectRepository _projectRepository;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
        private readonly ICashFlowResourceUsageRepository _cashFlowResourceUsageRepository;
        private readonly ICodeSetAllocationsRepository _codeSetAllocationsRepository;

        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
        /// <summary>
        /// Messages gathered during the run are shared with the item-based and code-based
        /// calculators. Those calculators receive this bag directly, and the concurrent collection
        /// lets them add messages from parallel work.
        /// </summary>
        private readonly ConcurrentBag<ProjectMessage> _projectMessages = [];

        /// <summary>
        /// This is one hundred years of 365.25 days. The fractional quarter day averages out leap
        /// years, so 100 * 365.25 = 36525.
        /// </summary>
        public const double DaysInOneHundredYears = 36525;

        public CashFlowResourceUsageCalculationDomainService(
            IUnitOfWork unitOfWork,
            ICashFlowScenariosRepository cashFlowScenariosRepository,
            IProjectRepository projectRepository,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
            ICashFlowResourceUsageRepository cashFlowResourceUsageRepository,
            ICodeSetAllocationsRepository codeSetAllocationsRepository,
            IProjectMessageManagementDomainService projectMessageManagementDomainService) : base(unitOfWork)
        {
            _cashFlowScenariosRepository = cashFlowScenariosRepository;
            _projectRepository = projectRepository;
            _directCostScheduleRepository = directCostScheduleRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
            _cashFlowResourceUsageRepository = cashFlowResourceUsageRepository;
            _codeSetAllocationsRepository = codeSetAllocationsRepository;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
        }

        /// <summary>
        /// Calculates and stores the resource usage for a project based on its cash flow scenario and cost schedules.
        /// </summary>
        /// <remarks>
        /// This method orchestrates the calculation of resource usage by:
        /// 1. Retrieving necessary project data (cash flow scenario, schedules, calendar).
        /// 2. Checking that the active scenario does not exceed the maximum allowed duration.
        /// 3. Calculating the resource usage based on the activity source (method) and calendar.
        /// 4. Checking for cancellation and setting the final results.
        /// 5. Raising a domain event to signal calculation completion.
        /// </remarks>
        /// <param name="scheduledCalculationContext">Context containing project information and cancellation token.</param>
        public void Calculate(ProjectScheduledCalculationContext scheduledCalculationContext)
        {
            var projectId = scheduledCalculationContext.ProjectId;

            var projectForRead = _projectRepository.GetForRead(projectId);
            var cashFlowScenariosForRead = _cashFlowScenariosRepository.GetForRead(projectId);

            var directItemLineNumbersById = _directCostScheduleRepository.GetForRead(projectId)
                .ItemsById.Values.ToDictionaryWithCapacity(
                    k => k.Id, v => v.LineNumber);

            var overheadItemLineNumbersById = _overheadCostScheduleRepository.GetForRead(projectId)
                .ItemsById.Values.ToDictionaryWithCapacity(
                    k => k.Id, v => v.LineNumber);

            var directCostScheduleResults = _directCostScheduleCalculationResultsRepository.GetForRead(projectId);
            var overheadCostScheduleResults = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId);

            // Only the first scenario marked active is calculated. If none is active, nothing is
            // written, no messages are replaced and no fact is raised.
            var activeScenario = cashFlowScenariosForRead.Scenarios.FirstOrDefault(s => s.IsActive);

            if (activeScenario == null)
            {
                return;
            }

            // An over-long scenario still gets a results record, with null results and the
            // scenario id. This replaces earlier results for the project, so stale daily values
            // are not left behind alongside the duration message.
            if (IsProjectGreaterThanMaxAllowed(activeScenario))
            {
                //Add line to cash flow resources usage daily results with project id and scenario id, but empty results and a callback to add messages
                _cashFlowResourceUsageRepository.GetForWrite(projectId, UnitOfWork)
                    .SetCashFlowResourceUsageResults(null, activeScenario.Id);

                // The replacement is deferred to the unit of work, and it snapshots the bag at the
                // moment it runs. Any message added before then, including the duration warning,
                // is included.
                UnitOfWork.AddProjectMessageUpdateCallback(()
                    => _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(projectId, ProjectMessageSource.CashFlowResourceUsage, _projectMessages.ToArray()));

                return;
            }

            // Single throws if the scenario's calendar id matches no calendar in the project's
            // cash flow settings, or matches more than one.
            var calendar = projectForRead.CashFlowSettings.Calendars.Single(c =>
                c.Id == activeScenario.ScenarioOptions.CalendarId);

            // Only Work activities feed the calculators. Other activity types are dropped here,
            // even though the duration check above looks at every activity.
            var activities = activeScenario.Flatten().Where(a => a.ActivityType == ActivityType.Activity).ToArray();

            var result = activeScenario.ActivitySource == ActivitySource.CostSchedule 
                ? CalculateItemBasedCashFlowResourceUsage(scheduledCalculationContext, directItemLineNumbersById, overheadItemLineNumbersById, directCostScheduleResults, overheadCostScheduleResults, activities, activeScenario, calendar)
                : CalculateCodeBasedCashFlowResourceUsage(scheduledCalculationContext, projectId, activeScenario, activities, calendar);

            // A null result means cancellation or, for code-based scenarios, no allocation for the
            // scenario's code set. In both cases existing results and messages are left as they
            // were.
            if (result == null)
            {
                return;
            }

            // Cancellation is checked again before writing. This means a cancel after the
            // calculator finished still prevents partial results from being stored or announced.
            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
            {
                return;
            }

            _cashFlowResourceUsageRepository.GetForWrite(projectId, UnitOfWork)
                .SetCashFlowResourceUsageResults(result, activeScenario.Id);

            UnitOfWork.AddProjectMessageUpdateCallback(()
                => _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(projectId, ProjectMessageSource.CashFlowResourceUsage, _projectMessages.ToArray()));

            // The fact is raised only after the results are set on the write aggregate, so
            // handlers see the same array that is stored.
            DomainFacts.Raise(new CashFlowResourceUsageResultsCalculated(scheduledCalculationContext.ProjectId, result, activeScenario.Id, scheduledCalculationContext.CurrentCalculationType));
        }

        /// <summary>
        /// Calculates the resource usage for a project based on its cash flow scenario and cost schedules, using the ScheduledItems method.
        /// </summary>
        /// <remarks>
        /// Returns null when the calculation has been cancelled.
        /// </remarks>
        /// <param name="scheduledCalculationContext">Context containing project information and cancellation token.</param>
        private CashFlowResourceUsageDailyResult[] CalculateItemBasedCashFlowResourceUsage(ProjectScheduledCalculationContext scheduledCalculationContext, IDictionary<Guid, int> directItemLineNumbersById, IDictionary<Guid, int> overheadItemLineNumbersById, IDirectCostScheduleCalculationResults directCostScheduleResults, IOverheadCostScheduleCalculationResults overheadCostScheduleResults, IActivity[] activities, ICashFlowScenario activeScenario, ICalendar calendar)
        {
            var directCostScheduleItemCalculationResults = directCostScheduleResults.ItemsById.Values;
            var overheadCostScheduleItemCalculationResults = overheadCostScheduleResults.ItemsById.Values;

            var itemBasedCashFlowResourceUsageCalculator = new ItemBasedCashFlowResourceUsageCalculator(scheduledCalculationContext, activeScenario, activities, calendar, directItemLineNumbersById, overheadItemLineNumbersById, directCostScheduleItemCalculationResults, overheadCostScheduleItemCalculationResults, _projectMessages);
            var resultDictionary = itemBasedCashFlowResourceUsageCalculator.Calculate();

            // Cancellation is checked after the calculator runs. A cancelled run returns null so
            // the caller skips writing.
            return scheduledCalculationContext.CancellationToken.IsCancellationRequested
                ? null
                : resultDictionary.Values.ToArray();
        }

        /// <summary>
        /// Calculates the resource usage for a project based on its cash flow scenario and code set allocations, using the TaskBased method.
        /// </summary>
        /// <remarks>
        /// Returns null when no code set allocation matches the scenario's code set, or when the calculation has been cancelled.
        /// </remarks>
        /// <param name="scheduledCalculationContext">Context containing project information and cancellation token.</param>
        private CashFlowResourceUsageDailyResult[] CalculateCodeBasedCashFlowResourceUsage(ProjectScheduledCalculationContext scheduledCalculationContext, Guid projectId, ICashFlowScenario activeScenario, IActivity[] activities, ICalendar calendar)
        {
            // The allocation is matched on the scenario's code set id, and only the first match is
            // used.
            var codeSetAllocationResult = _codeSetAllocationsRepository.GetForRead(projectId)
                .Items.FirstOrDefault(cs => cs.CodeSetId == activeScenario.CodeSetId);

            if (codeSetAllocationResult == null)
            {
                return null;
            }

            var codeBasedCashFlowResourceUsageCalculator = new CodeBasedCashFlowResourceUsageCalculator(scheduledCalculationContext, activeScenario, activities, calendar, codeSetAllocationResult.Items, _projectMessages);
            var resultDictionary = codeBasedCashFlowResourceUsageCalculator.Calculate();

            return scheduledCalculationContext.CancellationToken.IsCancellationRequested
                ? null
                : resultDictionary.Values.ToArray();
        }

        private bool IsProjectGreaterThanMaxAllowed(CashFlowScenario activeScenario)
        {
            // A scenario without a date range is measured from today. The limit is therefore one
            // hundred years from the current date.
            var projectStartDate = activeScenario.TryGetDateRange(out var dateRange) ? dateRange.StartDate : DateTime.Today;
            var maxAllowedFinishDate = projectStartDate.AddDays(DaysInOneHundredYears);

            DateTime projectFinishDate;
            if (activeScenario.CalculationMethod == CashFlowCalculationMethod.QuantitiesOverTime)
            {
                // The resource rate method takes its end from the scenario finish date and
                // requires it to be set. A missing finish date throws instead of being treated as
                // within the limit.
                if (!activeScenario.FinishDate.HasValue)
                {
                    throw new ExpertEstimationException($"Quantities Over Time must have a Finish Date.");
                }
                projectFinishDate = activeScenario.FinishDate.Value;
            }
            else
            {
                // Other methods use the latest activity finish across all activity types. A
                // scenario with no activities uses the current time, which falls within the limit.
                var activities = activeScenario.Flatten();
                projectFinishDate = activities.Any()
                    ? activities.Max(a => a.FinishDate)
                    : DateTime.Now;
            }
            
            // The comparison is strict, so a finish falling exactly on the hundred-year date is
            // still allowed. The warning message is added as a side effect, which means this check
            // should run once per calculation.
            if (projectFinishDate > maxAllowedFinishDate)
            {
                _projectMessages.Add(new CashFlowActiveScenarioDurationGreaterThan100YearsProjectMessage(activeScenario.Id));
                return true;
            }

            return false;
        }
    }
}
