/*
 * Pushes recalculated overhead cost schedule item results to clients. Handle indexes the changed
 * items by id, then loads project-wide lookup tables: resource ids by name, cost estimates, cost
 * estimate calculation results and, when escalation is enabled, escalation item results. Each
 * changed result is joined to its item and these tables, then turned into a result DTO by the cost
 * schedule DTO service. The DTOs go into one message queued on the unit of work. Results whose
 * item is absent from the fact produce no DTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenOverheadCostScheduleResults.GetCalculated
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleResultsCalculated>
    {
        private readonly ICostScheduleDtoDomainService _costScheduleDtoDomainService;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IOverheadCostEstimatesQueryDomainService _costEstimatesQueryDomainService;
        private readonly IOverheadCostEstimateCalculationResultsQueryDomainService _costEstimateCalculationResultsQueryDomainService;
        private readonly IEscalationItemResultsRepository _escalationItemResultsRepository;
        private readonly ICashFlowScenarioQueryDomainService _cashFlowScenarioQueryDomainService;

        public QueueMessageToClients(
            IUnitOfWork unitOfWork,
            ICostScheduleDtoDomainService costScheduleDtoDomainService,
            IResourceScheduleRepository resourceScheduleRepository,
            IOverheadCostEstimatesQueryDomainService costEstimatesQueryDomainService,
            IOverheadCostEstimateCalculationResultsQueryDomainService costEstimateCalculationResultsQueryDomainService,
            IEscalationItemResultsRepository escalationItemResultsRepository,
            ICashFlowScenarioQueryDomainService cashFlowScenarioQueryDomainService)
            : base(unitOfWork)
        {
            _costScheduleDtoDomainService = costScheduleDtoDomainService;
            _resourceScheduleRepository = resourceScheduleRepository;
            _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
            _costEstimateCalculationResultsQueryDomainService =
                costEstimateCalculationResultsQueryDomainService;
            _escalationItemResultsRepository = escalationItemResultsRepository;
            _cashFlowScenarioQueryDomainService = cashFlowScenarioQueryDomainService;
        }

        public void Handle(OverheadCostScheduleResultsCalculated fact)
        {
            // Items are keyed by Id so each result can find its item by the same Id below.
            var changedItemsById =
                fact.CostScheduleItemsTheResultsThatChanged
                    .ToDictionaryWithCapacity(
                        i => i.Id,
                        i => i);
            // Loaded for read once per fact, and its name-to-id map is shared by every DTO built
            // below.
            ResourceSchedule resourceSchedule =
                _resourceScheduleRepository.GetForRead(fact.ProjectId);
            var resourceIdsByName =
                resourceSchedule.GetResourceIdsByName();

            // No id filter is passed here, unlike in the update handler, so estimates for the
            // whole project are loaded, because any changed item may point to any estimate.
            IDictionary<Guid, IUpdatableCostEstimate>
                costEstimatesById =
                    _costEstimatesQueryDomainService.GetCostEstimatesById(
                        fact.ProjectId);

            IDictionary<Guid, ICostEstimateCalculationResult>
                costEstimateResultsById =
                    _costEstimateCalculationResultsQueryDomainService
                        .GetCostEstimateCalculationResultsById(
                            fact.ProjectId);

            // Empty when escalation is off, so every escalation lookup below then yields null.
            IDictionary<Guid, IEscalationScheduleItemResult>
                itemEscalationValueById =
                    GetItemEscalationResults(fact.ProjectId);

            OverheadCostScheduleItemResultDto[]
                resultDtos =
                    fact.ResultsThatChanged
                        .Select(
                            r =>
                            {
                                IOverheadCostScheduleItem costScheduleItem =
                                    changedItemsById.GetValueOrDefault(r.Id);
                                // A result with no matching changed item yields null here, and
                                // WithoutNullElements drops it. For example, three results of
                                // which one has no item give a two-element array.
                                if (costScheduleItem == null)
                                {
                                    return null;
                                }

                                // The estimate is found through the item's CostEstimateId, but its
                                // calculation result is found through the result's own
                                // CostEstimateCalculationResultId. Either lookup yields null when
                                // the id is missing from its table, and that null is passed on to
                                // CreateResultDto.
                                IUpdatableCostEstimate costEstimate =
                                    costEstimatesById
                                        .GetValueOrDefault(costScheduleItem.CostEstimateId);

                                ICostEstimateCalculationResult costEstimateResult =
                                    costEstimateResultsById
                                        .GetValueOrDefault(r.CostEstimateCalculationResultId);

                                // Escalation results share the schedule item's id, the same key
                                // used for the item lookup.
                                IEscalationScheduleItemResult escalationResult =
                                    itemEscalationValueById
                                        .GetValueOrDefault(r.Id);

                                OverheadCostScheduleItemResultDto
                                    resultDto =
                                        _costScheduleDtoDomainService
                                            .CreateResultDto<IOverheadCostScheduleItemCalculationResult, OverheadCostScheduleItemResultDto>(
                                                r,
                                                costEstimate,
                                                costEstimateResult,
                                                resourceIdsByName,
                                                escalationResult);

                                return resultDto;

                            })
                        .WithoutNullElements()
                        .ToArray();

            OverheadCostScheduleResultsCalculatedMessage
                message =
                    new OverheadCostScheduleResultsCalculatedMessage(fact.ProjectId, resultDtos);
            UnitOfWork.QueueMessage(message);
        }

        /// <summary>
        /// Builds a new dictionary rather than returning the repository's, and copies escalation
        /// item results into it only when the cash flow scenario query service reports escalation
        /// enabled.
        /// </summary>
        private IDictionary<Guid, IEscalationScheduleItemResult> GetItemEscalationResults(
            Guid projectId)
        {
            var resultsById = new Dictionary<Guid, IEscalationScheduleItemResult>();

            var isEscalationEnabled = _cashFlowScenarioQueryDomainService.IsEscalationEnabled(projectId);
            // With escalation disabled, the repository is not queried at all.
            if (!isEscalationEnabled)
            {
                return resultsById;
            }

            EscalationItemResults itemEscalationResults =
                _escalationItemResultsRepository.GetForRead(projectId);
            
            // A null or empty ItemsById is skipped, so the method still returns an empty, usable
            // dictionary.
            if (!itemEscalationResults.ItemsById.IsNullOrEmpty())
            {
                resultsById.AddRange(itemEscalationResults.ItemsById);
            }

            return resultsById;
        }
    }
}
