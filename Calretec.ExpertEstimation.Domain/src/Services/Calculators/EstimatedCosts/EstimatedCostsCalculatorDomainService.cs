/*
 * Computes a project's estimated costs from stored schedule results and writes them to the
 * estimated costs aggregate. Calculate reads the project, resource schedule, resource, direct cost
 * and overhead cost results and margin settings by project id. When escalation is enabled it also
 * gathers escalation totals per resource type and per schedule item, then passes everything to an
 * EstimatedCostsCalculator. The cancellation token is checked before the calculation and again
 * before writing, so a cancelled run changes nothing and raises no fact. After writing, it raises
 * an EstimatedCostsResultsCalculated fact for the project.
 */
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Facts.EstimatedCosts;
using Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate;
using Calretec.ExpertEstimation.Calculations.Calculators.ProjectSummary;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.EstimatedCosts
{
    /// <summary>
    /// Tags the service with the scheduled calculation type it handles,
    /// ScheduledCalculationType.EstimatedCosts.
    /// </summary>
    [Calculates(ScheduledCalculationType.EstimatedCosts)]
    public class EstimatedCostsCalculatorDomainService : DomainServiceThatWritesAggregates, IDoCalculations
    {
        /// <summary>
        /// Every repository is keyed by project id. All of them are read-only here except
        /// _estimatedCostsRepository, which Calculate opens for write through the base class's
        /// UnitOfWork.
        /// </summary>
        private readonly IProjectRepository _projectRepository;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
        private readonly IMarginSettingsRepository _marginSettingsRepository;
        private readonly IEstimatedCostsRepository _estimatedCostsRepository;
        private readonly IEscalationItemResultsRepository _escalationItemResultsRepository;
        private readonly IEscalationActivityResultsRepository _escalationActivityResultsRepository;
        /// <summary>
        /// Used only to decide whether escalation results are loaded at all.
        /// </summary>
        private readonly ICashFlowScenarioQueryDomainService _cashFlowScenarioQueryDomainService;

        /// <summary>
        /// The unit of work goes to the base class. Calculate later reads it back as UnitOfWork
        /// when it loads the estimated costs aggregate for write.
        /// </summary>
        public EstimatedCostsCalculatorDomainService(IUnitOfWork unitOfWork,
            IProjectRepository projectRepository,
            IResourceScheduleRepository resourceScheduleRepository,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
            IMarginSettingsRepository marginSettingsRepository,
            IEstimatedCostsRepository estimatedCostsRepository,
            IEscalationItemResultsRepository escalationItemResultsRepository,
            IEscalationActivityResultsRepository escalationActivityResultsRepository,
            ICashFlowScenarioQueryDomainService cashFlowScenarioQueryDomainService) : base(unitOfWork)
        {
            _projectRepository = projectRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
            _marginSettingsRepository = marginSettingsRepository;
            _estimatedCostsRepository = estimatedCostsRepository;
            _escalationItemResultsRepository = escalationItemResultsRepository;
            _escalationActivityResultsRepository = escalationActivityResultsRepository;
            _cashFlowScenarioQueryDomainService = cashFlowScenarioQueryDomainService;
        }

        public void Calculate(ProjectScheduledCalculationContext scheduledCalculationContext)
        {
            var projectId = scheduledCalculationContext.ProjectId;
            var project = _projectRepository.GetForRead(projectId);
            var schedule = _resourceScheduleRepository.GetForRead(projectId);
            var resourceScheduleResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId);
            var directCostScheduleResults = _directCostScheduleCalculationResultsRepository.GetForRead(projectId);
            var overheadCostScheduleResults = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId);

            // Risk and opportunities and premargin adjustments are taken from the project-level
            // margin settings and passed unchanged to the calculator.
            var projectMarginSettings = _marginSettingsRepository.GetForRead(projectId).ProjectMarginSettings;
            var riskAndOpportunities = projectMarginSettings.RiskAndOpportunities;
            var premarginAdjustments = projectMarginSettings.PremarginAdjustments;

            // Both dictionaries start with a null entry for every resource type except Group. This
            // means the calculator receives the same keys whether escalation is disabled, missing
            // or present.
            var directCostEscalationDictionary = CreateDefaultEscalationDictionary();
            var overheadCostEscalationDictionary = CreateDefaultEscalationDictionary();

            // The key sets of the direct and overhead cost item results. They restrict the
            // escalation activity summaries to the items of each schedule.
            var directCostScheduleIds = directCostScheduleResults.ItemsById.Keys.ToHashSet();
            var overheadCostScheduleIds = overheadCostScheduleResults.ItemsById.Keys.ToHashSet();
            // These stay empty unless escalation is enabled and both escalation result sets are
            // found.
            var escalationDirectCostItemResultDictionary = new Dictionary<Guid, IEscalationScheduleItemResult>();
            var escalationOverheadCostItemResultDictionary = new Dictionary<Guid, IEscalationScheduleItemResult>();

            if (_cashFlowScenarioQueryDomainService.IsEscalationEnabled(projectId))
            {
                var escalationItemResults = _escalationItemResultsRepository.GetForRead(projectId);
                var escalationActivityResults = _escalationActivityResultsRepository.GetForRead(projectId);
                // If either escalation repository returns null, all four escalation collections
                // keep their defaults: null totals per type and empty item dictionaries.
                if (escalationItemResults != null && escalationActivityResults != null)
                {
                    // Resource results keyed by id and seen as summaries. They let the summarised
                    // escalation values be grouped into totals per resource type.
                    var resourceSummaries = resourceScheduleResults.ItemsById.Values.ToDictionaryWithCapacity(k => k.Id, v => (IResourceCalculationResultSummary)v);
                    // The same activity results are summarised twice, once with the direct cost
                    // ids and once with the overhead ids. Each schedule therefore gets its own
                    // per-type totals.
                    directCostEscalationDictionary.UpdateFrom(escalationActivityResults.GetSummarisedEscalationValuesResultsForScheduleIds(directCostScheduleIds).GetResourceTypeTotals(resourceSummaries));
                    overheadCostEscalationDictionary.UpdateFrom(escalationActivityResults.GetSummarisedEscalationValuesResultsForScheduleIds(overheadCostScheduleIds).GetResourceTypeTotals(resourceSummaries));
                    // Keeps only the escalation item results whose Id is also a key of the direct
                    // cost item results. An id found only among overhead items goes to the
                    // overhead dictionary below. An id present in both goes to both.
                    escalationDirectCostItemResultDictionary.AddRange(escalationItemResults.ItemsById.Values
                        .Where(escItemResult => directCostScheduleResults.ItemsById.ContainsKey(escItemResult.Id))
                        .ToDictionaryWithCapacity(k => k.Id, v => v));
                    escalationOverheadCostItemResultDictionary.AddRange(escalationItemResults.ItemsById.Values
                        .Where(escItemResult => overheadCostScheduleResults.ItemsById.ContainsKey(escItemResult.Id))
                        .ToDictionaryWithCapacity(k => k.Id, v => v));
                }
            }

            // First cancellation check, after all reads and before the calculation. Returning here
            // leaves the stored estimated costs untouched and raises no fact.
            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
            {
                return;
            }

            // The arguments are positional: the direct cost total, usages and anticipated total
            // come first, then the same four overhead values. These are followed by the sell rate
            // type, the category folders, the resource results, the margin items and the four
            // escalation collections.
            var calculator = new EstimatedCostsCalculator();
            var calculatedProjectEstimatedCosts = calculator.Calculate(directCostScheduleResults.Total,
                directCostScheduleResults.ResourceUsage,
                directCostScheduleResults.MatrixItemUsage,
                directCostScheduleResults.AnticipatedTotal,
                overheadCostScheduleResults.Total,
                overheadCostScheduleResults.ResourceUsage,
                overheadCostScheduleResults.MatrixItemUsage,
                overheadCostScheduleResults.AnticipatedTotal,
                project.SpreadCalculatorSettings.CalculateResourceSellRateType,
                schedule.CategoryFolders.ToArray(),
                resourceScheduleResults.ItemsById.Values.OfType<IBaseResourceCalculationResult>().ToArray(),
                riskAndOpportunities,
                premarginAdjustments,
                directCostEscalationDictionary,
                overheadCostEscalationDictionary,
                escalationDirectCostItemResultDictionary,
                escalationOverheadCostItemResultDictionary);

            // Second check, after the calculation and before the aggregate is opened for write. A
            // cancellation here discards the computed result.
            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
            {
                return;
            }
            
            // The only aggregate this service loads for write; it is tied to the base class's
            // UnitOfWork.
            var estimatedCosts = _estimatedCostsRepository.GetForWrite(projectId, UnitOfWork);

            // The ResourceUsage sent with the fact is constructed from the aggregate's
            // ResourceUsage as read before SetProjectEstimatedCosts runs. It is built from a
            // single usage with a factor of 1M and false.
            var newEstimatedCostsResourceUsage = new Calculations.CalculatedEntities.ResourceUsage(new IReadOnlyResourceUsage[] { estimatedCosts.ProjectEstimatedCosts.ResourceUsage }, 1M, false);
            estimatedCosts.SetProjectEstimatedCosts(calculatedProjectEstimatedCosts);
            // Raised only after the new costs are set on the aggregate, carrying the project id
            // and the usage built above.
            DomainFacts.Raise(new EstimatedCostsResultsCalculated(projectId, newEstimatedCostsResourceUsage));
        }

        /// <summary>
        /// Builds a dictionary from the enum values. For an enum with members A, B and Group, the
        /// result is {A: null, B: null}. Each call returns a separate dictionary, so the direct and
        /// overhead totals never share state.
        /// </summary>
        private IDictionary<ResourceType, decimal?> CreateDefaultEscalationDictionary()
        {
            return Enum.GetValues(typeof(ResourceType))
                .Cast<ResourceType>()
                .Where(i => i != ResourceType.Group)
                .ToDictionaryWithCapacity(i => i, i => (decimal?)null);
        }
    }
}
