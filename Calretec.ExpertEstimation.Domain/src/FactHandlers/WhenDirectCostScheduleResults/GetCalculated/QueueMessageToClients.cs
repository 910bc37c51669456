/*
 * Builds client DTOs for the direct cost schedule results that changed and queues them in one
 * message. Handle first indexes the changed schedule items by id. It then loads, once per fact,
 * the resource schedule, the cost estimates, their calculation results and any escalation item
 * results. Each changed result is joined to these lookups and handed to the cost schedule DTO
 * service. Results without a matching changed item are dropped before queuing.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenDirectCostScheduleResults.GetCalculated
{
    using Facts.DirectCostSchedule;
    using Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Domain.Entities.CostSchedule;
    using Domain.Entities.DirectCostScheduleAggregate;
    using Domain.Entities.EscalationAggregate;
    using Domain.Repositories;
    using Domain.Services.Dtos;
    using Domain.Services.Query;
    using Dtos.CostSchedules;
    using Extensions;
    using WebServices.Messages.DirectCostSchedule;
    using Calretec.ExpertEstimation.Extensions;

    public class QueueMessageToClients : EventHandlerBase, IHandle<DirectCostScheduleResultsCalculated>
    {
        private readonly ICostScheduleDtoDomainService _costScheduleDtoDomainService;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IDirectCostEstimatesQueryDomainService _costEstimatesQueryDomainService;
        private readonly IDirectCostEstimateCalculationResultsQueryDomainService
            _costEstimateCalculationResultsQueryDomainService;
        private readonly IEscalationItemResultsRepository _escalationItemResultsRepository;
        private readonly ICashFlowScenarioQueryDomainService _cashFlowScenarioQueryDomainService;

        public QueueMessageToClients(
            IUnitOfWork unitOfWork,
            ICostScheduleDtoDomainService costScheduleDtoDomainService,
            IResourceScheduleRepository resourceScheduleRepository,
            IDirectCostEstimatesQueryDomainService costEstimatesQueryDomainService,
            IDirectCostEstimateCalculationResultsQueryDomainService costEstimateCalculationResultsQueryDomainService,
            IEscalationItemResultsRepository escalationItemResultsRepository,
            ICashFlowScenarioQueryDomainService cashFlowScenarioQueryDomainService)
            : base(unitOfWork)
        {
            _costScheduleDtoDomainService = costScheduleDtoDomainService;
            _resourceScheduleRepository = resourceScheduleRepository;
            _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
            _costEstimateCalculationResultsQueryDomainService = costEstimateCalculationResultsQueryDomainService;
            _escalationItemResultsRepository = escalationItemResultsRepository;
            _cashFlowScenarioQueryDomainService = cashFlowScenarioQueryDomainService;
        }

        public void Handle(DirectCostScheduleResultsCalculated fact)
        {
            // Keyed by item id, so that each changed result can find its schedule item through the
            // result's own Id.
            var changedItemsById = fact
                .CostScheduleItemsForTheResultsThatChanged
                .ToDictionaryWithCapacity(i => i.Id, i => i);

            // Every lookup is loaded up front for the whole project. The per-result projection
            // below therefore does only dictionary reads, not a repository or service call per
            // result.
            var resourceSchedule = _resourceScheduleRepository.GetForRead(fact.ProjectId);
            var resourceIdsByName = resourceSchedule.GetResourceIdsByName();
            var costEstimatesById = _costEstimatesQueryDomainService.GetCostEstimatesById(fact.ProjectId);
            var costEstimateResultsById = _costEstimateCalculationResultsQueryDomainService
                .GetCostEstimateCalculationResultsById(fact.ProjectId);
            var itemEscalationValueById = GetItemEscalationResults(fact.ProjectId);
            var resultDtos = fact.ResultsThatChanged.Select(r =>
                {
                    // Yields null when no changed item has this result's id.
                    var costScheduleItem = changedItemsById.GetValueOrDefault(r.Id);

                    if (costScheduleItem == null)
                    {
                        // The null is removed by WithoutNullElements, so a result without its
                        // schedule item is left out of the message instead of reaching the DTO
                        // service.
                        return null;
                    }

                    // The estimate is found through the schedule item's CostEstimateId, while the
                    // estimate result uses the result's own CostEstimateCalculationResultId.
                    // Either can be missing and is then passed as the default.
                    var costEstimate = costEstimatesById.GetValueOrDefault(costScheduleItem.CostEstimateId);
                    var costEstimateResult = costEstimateResultsById.GetValueOrDefault(r.CostEstimateCalculationResultId);
                    // The escalation value is looked up by result id. It is the default when
                    // escalation is off or has no entry for this item.
                    return _costScheduleDtoDomainService.CreateResultDto<IDirectCostScheduleItemCalculationResult, DirectCostScheduleItemResultDto>(
                            r, costEstimate, costEstimateResult, resourceIdsByName, itemEscalationValueById.GetValueOrDefault(r.Id));
                })
                .WithoutNullElements()
                .ToArray();

            UnitOfWork.QueueMessage(new DirectCostScheduleResultsCalculatedMessage(fact.ProjectId, resultDtos));
        }

        /// <summary>
        /// Returns escalation results keyed by item id. The dictionary is empty when escalation is
        /// disabled, when no escalation results exist, or when they hold no items. Every path
        /// returns a new dictionary, so the caller never receives null.
        /// </summary>
        private IDictionary<Guid, IEscalationScheduleItemResult> GetItemEscalationResults(Guid projectId)
        {
            var itemEscalationValueById = new Dictionary<Guid, IEscalationScheduleItemResult>();

            if (!_cashFlowScenarioQueryDomainService.IsEscalationEnabled(projectId))
            {
                return itemEscalationValueById;
            }

            // The repository is read only after escalation is known to be enabled.
            var escalationItemResults = _escalationItemResultsRepository.GetForRead(projectId);

            if (escalationItemResults != null && !escalationItemResults.ItemsById.IsNullOrEmpty())
            {
                // Entries are added to the local dictionary, so the method returns its own
                // instance rather than the repository object's ItemsById.
                itemEscalationValueById.AddRange(escalationItemResults.ItemsById);
            }

            return itemEscalationValueById;
        }
    }
}
