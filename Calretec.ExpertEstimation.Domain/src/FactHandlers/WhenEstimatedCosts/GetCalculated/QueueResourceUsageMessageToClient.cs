/*
 * Reacts to an EstimatedCostsResultsCalculated fact by building a use-in-project DTO for each
 * resource in the project's resource schedule and queuing them together in one
 * ResourceUseInProjectCalculatedMessage. Four read models are loaded for the project: the resource
 * schedule, the resource calculation results, the escalation activity results and the estimated
 * costs. A first pass collects, for each schedule resource, its calculated rate matched by name,
 * the quantity used matched by id and its summed escalation value. A second pass hands each of
 * those to the DTO service together with the id-keyed calculation results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.EstimatedCosts;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenEstimatedCosts.GetCalculated
{
    public class QueueResourceUsageMessageToClient
        : EventHandlerBase, IHandle<EstimatedCostsResultsCalculated>
    {
        private readonly IResourceScheduleRepository _resourceSchedule;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly IUseInProjectDtoDomainService _resourceUseInProjectDtoDomainService;
        private readonly IEscalationActivityResultsRepository _escalationActivityResultsRepository;
        private readonly IEstimatedCostsRepository _estimatedCostsRepository;

        public QueueResourceUsageMessageToClient(
            IUnitOfWork unitOfWork,
            IResourceScheduleRepository resourceSchedule, 
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository, 
            IUseInProjectDtoDomainService resourceUseInProjectDtoDomainService,
            IEscalationActivityResultsRepository escalationActivityResultsRepository,
            IEstimatedCostsRepository estimatedCostsRepository)
            : base(unitOfWork)
        {
            _resourceSchedule = resourceSchedule;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _resourceUseInProjectDtoDomainService = resourceUseInProjectDtoDomainService;
            _escalationActivityResultsRepository = escalationActivityResultsRepository;
            _estimatedCostsRepository = estimatedCostsRepository;
        }

        public void Handle(EstimatedCostsResultsCalculated fact)
        {
            ResourceSchedule resourceSchedule = _resourceSchedule.GetForRead(fact.ProjectId);
            ResourceScheduleCalculationResults resourceResults = _resourceScheduleCalculationResultsRepository
                .GetForRead(fact.ProjectId);
            // Calculation results are matched to schedule resources by Name rather than Id, so
            // this index is built on Name for the rate lookup below.
            var resourceResultsByName = resourceResults.ItemsById.Values.ToDictionaryWithCapacity(k => k.Name);
            EscalationActivityResults escalationResults = _escalationActivityResultsRepository
                .GetForRead(fact.ProjectId);
            var estimatedCosts = _estimatedCostsRepository.GetForRead(fact.ProjectId);
            // The id-keyed results are passed whole into every ToDto call, next to the
            // name-matched rate.
            var resourceResultsById = resourceResults.ItemsById;

            // ToArray at the end runs this first pass once and holds its anonymous records before
            // any DTO is built.
            var items = resourceSchedule.ItemsById.Values.Select(r =>
            {
                bool hasResourceResultsByName = resourceResultsByName.TryGetValue(r.Name, out IResourceCalculationResult resourceResultByName);
                // A schedule resource with no same-named calculation result gets a null rate, not
                // zero.
                var calculatedRate = hasResourceResultsByName ? (decimal?)resourceResultByName.CalculatedRate : null;
                // The null-conditional operators make the quantity null when the project has no
                // stored estimated costs or no resource usage; otherwise GetQuantity is asked for
                // the resource's Id.
                var resourceUsedInProjectByResourceId = estimatedCosts?.ProjectEstimatedCosts.ResourceUsage?.GetQuantity(r.Id);

                // A project without stored escalation results counts as having no escalation.
                var resourceValuesPerDatePerId = escalationResults?.SummarisedResourceEscalationValues.ResourceValuesPerDatePerId ?? new Dictionary<Guid, Dictionary<DateTime, decimal>>();
                // hasEscalation is true only when the resource's Id is a key in the summarised
                // values. The value is then the sum over all dates: 100 on one date and 50 on
                // another give 150. A key whose per-date dictionary is null gives 0, and a missing
                // key gives null.
                var hasEscalation = resourceValuesPerDatePerId.TryGetValue(r.Id, out Dictionary<DateTime, decimal> summarisedResourceEscalationValues);
                var resourceEscalationValue = hasEscalation ? (decimal?)(summarisedResourceEscalationValues?.Values.Sum() ?? 0) : null;
                return new {
                    resourceId = r.Id, 
                    calculatedRate, 
                    useInProject = resourceUsedInProjectByResourceId,
                    hasEscalation,
                    EscalationValue = resourceEscalationValue
                };
            }).ToArray(); ;
            var resourceUseInProject = items.Select(r =>
            {
                ResourceUseInProjectDto item;
                // Both branches make the same call, except that resources without escalation pass
                // 0 in place of their null EscalationValue, so the service always gets a number
                // here.
                if (r.hasEscalation)
                {
                    item = _resourceUseInProjectDtoDomainService.ToDto(
                        fact.ProjectId, r.resourceId, r.calculatedRate, r.useInProject, resourceResultsById, r.EscalationValue);
                }
                else
                {
                    item = _resourceUseInProjectDtoDomainService.ToDto(
                        fact.ProjectId, r.resourceId, r.calculatedRate,
                        r.useInProject,
                        resourceResultsById,
                        0);
                }

                return item;
            }).WithoutNullElements().ToArray();
            
            var message = new ResourceUseInProjectCalculatedMessage(
                fact.ProjectId, 
                resourceUseInProject
            );
            UnitOfWork.QueueMessage(message);
        }
    }
}
