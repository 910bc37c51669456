/*
 * Computes a project's margin results from one project id. It reads the project, its estimated
 * costs and margin settings, and the resource, direct cost and overhead cost schedules together
 * with their calculation results. The direct and overhead schedules are narrowed to top-level
 * contributing items, each paired with its calculation results where the item is not excluded.
 * Everything is then handed to the injected margin calculator, which fills a new
 * ProjectMarginResults. Those results are set on the margin results aggregate, taken for write
 * within the unit of work, and a fact announcing them is raised.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MarginResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.ProjectMargins;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Helpers;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Linq;
using System.Threading;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.ProjectMargins
{
    /// <summary>
    /// Takes all the inputs to build the Project Margins Results.
    /// </summary>
    [Calculates(ScheduledCalculationType.ProjectMargins)]
    public class ProjectMarginsCalculatorDomainService : DomainServiceThatWritesAggregates, IDoCalculations
    {
        private readonly IProjectMarginCalculator _projectMarginCalculator;
        private readonly IMarginResultsRepository _marginResultsRepository;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly IEstimatedCostsRepository _estimatedCostsRepository;
        private readonly IMarginSettingsRepository _marginSettingsRepository;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IProjectRepository _projectRepository;
        private readonly ICashFlowScenarioQueryDomainService _cashFlowScenarioQueryDomainService;

        /// <summary>
        /// Set at the start of each Calculate call, then used as the key for every read, the write
        /// and the raised fact in that call.
        /// </summary>
        private Guid _projectId;

        /// <summary>
        /// All collaborators are injected; the unit of work goes to the base class, which exposes
        /// it as UnitOfWork for the write near the end of Calculate.
        /// </summary>
        public ProjectMarginsCalculatorDomainService(
            IUnitOfWork unitOfWork,
            IProjectMarginCalculator projectMarginCalculator,
            IMarginResultsRepository marginResultsRepository,
            IResourceScheduleRepository resourceScheduleRepository,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
            IEstimatedCostsRepository estimatedCostsRepository,
            IMarginSettingsRepository marginSettingsRepository,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IProjectRepository projectRepository,
            ICashFlowScenarioQueryDomainService cashFlowScenarioQueryDomainService)
            : base(unitOfWork)
        {
            _projectMarginCalculator = projectMarginCalculator;
            _marginResultsRepository = marginResultsRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _estimatedCostsRepository = estimatedCostsRepository;
            _marginSettingsRepository = marginSettingsRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _directCostScheduleRepository = directCostScheduleRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _projectRepository = projectRepository;
            _cashFlowScenarioQueryDomainService = cashFlowScenarioQueryDomainService;
        }

        /// <summary>
        /// Reads every input before checking for cancellation, so a cancelled run still does the
        /// reads but neither calculates nor writes.
        /// </summary>
        public void Calculate(ProjectScheduledCalculationContext scheduledCalculationContext)
        {
            _projectId = scheduledCalculationContext.ProjectId;

            // Every aggregate in this block and the next is taken read-only; the margin results
            // aggregate is the only one obtained for write.
            var project = _projectRepository.GetForRead(_projectId);
            var estimatedCosts = _estimatedCostsRepository.GetForRead(_projectId);
            var marginSettings = _marginSettingsRepository.GetForRead(_projectId);

            var resourceSchedule = _resourceScheduleRepository.GetForRead(_projectId);
            var resourceScheduleCalculationResults = _resourceScheduleCalculationResultsRepository.GetForRead(_projectId);
            var directCostSchedule = _directCostScheduleRepository.GetForRead(_projectId);
            var directCostScheduleCalculationResults = _directCostScheduleCalculationResultsRepository.GetForRead(_projectId);
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(_projectId);
            var overheadCostScheduleCalculationResults = _overheadCostScheduleCalculationResultsRepository.GetForRead(_projectId);

            // Keeps only direct cost items that contribute and have no effective parent
            // (EffectiveParentId is Guid.Empty), so nested items are skipped even when they
            // contribute. Entries are keyed by the IIdentifiable id and valued as margin settings.
            // For example, a contributing item inside a folder has a non-empty parent and is left
            // out.
            var contributingDirectItems = directCostSchedule.ItemsById.Values
                    .Where(item =>
                        item.IsContributingItem
                        && item.EffectiveParentId == Guid.Empty)
                    .ToDictionaryWithCapacity(
                        k => (k as IIdentifiable).Id,
                        v => v as IScheduleItemMarginSettigs);

            // Pairs calculation results with the items chosen above, dropping any that are
            // effectively excluded. A contributing top-level item that is excluded therefore has a
            // settings entry but no results entry, so the two dictionaries can differ in size.
            var contributingDirectItemsCalcResults = directCostScheduleCalculationResults.ItemsById.Values
                    .Where(item =>
                    !item.IsEffectivelyExcluded
                    && contributingDirectItems.ContainsKey(item.Id))
                    .ToDictionaryWithCapacity(
                        k => (k as IIdentifiable).Id,
                        v => v as IAccumulateResourceUsage);

            // Same selection as for direct items, applied to the overhead schedule: contributing
            // items with no effective parent, keyed by id.
            var contributingOverheadItems = overheadCostSchedule.ItemsById.Values
                  .Where(item =>
                      item.IsContributingItem
                      && item.EffectiveParentId == Guid.Empty)
                  .ToDictionaryWithCapacity(
                        k => (k as IIdentifiable).Id,
                        v => v as IScheduleItemMarginSettigs);

            // Overhead results are kept only for the overhead items chosen above that are not
            // effectively excluded, mirroring the direct cost pairing.
            var contributingOverheadItemsCalcResults = overheadCostScheduleCalculationResults.ItemsById.Values
                  .Where(item =>
                     !item.IsEffectivelyExcluded
                     && contributingOverheadItems.ContainsKey(item.Id))
                  .ToDictionaryWithCapacity(
                        k => (k as IIdentifiable).Id,
                        v => v as IAccumulateResourceUsage);

            // Whether cash flow escalation is enabled for this project is fetched here and passed
            // as the calculator's last argument.
            var escalationEnabled = _cashFlowScenarioQueryDomainService.IsEscalationEnabled(_projectId);

            // Cancellation is checked only at this point; returning here leaves the stored margin
            // results untouched and raises no fact.
            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
                return;

            // Starts empty and is filled in place by the calculator, which receives it as an
            // argument rather than returning a result.
            var calculationResults = new ProjectMarginResults();
            // Only resource results that implement IBaseResourceCalculationResult are passed,
            // through OfType. Schedule-wide resource usage for direct and overhead costs goes in
            // alongside the per-item dictionaries. The project's own flags set the sell rate type,
            // whether provisional sums count toward contract value margin, and whether contract
            // value margins are calculated as one.
            _projectMarginCalculator.Calculate(
                estimatedCosts.ProjectEstimatedCosts,
                marginSettings.ProjectMarginSettings,
                resourceScheduleCalculationResults.ItemsById.Values.OfType<IBaseResourceCalculationResult>().ToArray(),
                resourceSchedule.CategoryFolders.ToArray(),
                directCostScheduleCalculationResults.ResourceUsage,
                overheadCostScheduleCalculationResults.ResourceUsage,
                directCostScheduleCalculationResults.ProvisionalSumTotal,
                project.SpreadCalculatorSettings.CalculateResourceSellRateType,
                project.MarginSettings.IncludeProvisionalSumsInContractValueMargin,
                calculationResults,
                contributingDirectItems,
                contributingDirectItemsCalcResults,
                contributingOverheadItems,
                contributingOverheadItemsCalcResults,
                project.MarginSettings.CalculateContractValueMarginsAsOne,
                escalationEnabled);

            // The aggregate is obtained for write against this service's UnitOfWork, and
            // SetProjectMarginResults stores the newly calculated results on it.
            var marginResults = _marginResultsRepository.GetForWrite(_projectId, UnitOfWork);
            marginResults.SetProjectMarginResults(calculationResults);

            // Raised only after the results are set, so the fact carries the project id and the
            // aggregate already holding the new values.
            DomainFacts.Raise(new ProjectMarginsResultsCalculated(_projectId, marginResults));
        }
    }
}
