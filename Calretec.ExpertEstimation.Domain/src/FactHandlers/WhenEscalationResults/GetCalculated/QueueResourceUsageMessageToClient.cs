/*
 * After escalation results are calculated, this handler builds a resource-use DTO for each
 * resource in the project's resource schedule and queues them to the client as one message. It
 * reads four project aggregates for read only: the resource schedule, the resource calculation
 * results, the escalation activity results and the estimated costs. The schedule decides which
 * resources are reported, and the other three supply each resource's values. The actual DTO
 * building is delegated to the use-in-project DTO service.
 */
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Escalation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenEscalationResults.GetCalculated
{
    public class QueueResourceUsageMessageToClient
        : EventHandlerBase,
          IHandle<EscalationResultsCalculated>
    {
        private readonly IResourceScheduleRepository _resourceSchedule;

        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;

        private readonly IUseInProjectDtoDomainService _resourceUseInProjectDtoDomainService;

        private readonly IEscalationActivityResultsRepository _escalationActivityResultsRepository;

        private readonly IEstimatedCostsRepository _estimatedCostsRepository;

        public QueueResourceUsageMessageToClient(IUnitOfWork unitOfWork,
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

        public void Handle(EscalationResultsCalculated fact)
        {
            var resourceSchedule = _resourceSchedule.GetForRead(fact.ProjectId);
            var resourceScheduleCalculationResults = _resourceScheduleCalculationResultsRepository.GetForRead(fact.ProjectId);
            var escalationActivityResults = _escalationActivityResultsRepository.GetForRead(fact.ProjectId);
            var estimatedCosts = _estimatedCostsRepository.GetForRead(fact.ProjectId);

            // These lookups are taken once, outside the per-resource lambda, and reused for every
            // resource.
            var resourceResultsById = resourceScheduleCalculationResults.ItemsById;
            var summarisedResourceEscalationValues = escalationActivityResults.SummarisedResourceEscalationValues;
            UnitOfWork.QueueMessage(new ResourceUseInProjectCalculatedMessage(fact.ProjectId, resourceSchedule.ItemsById.Values.Select(r =>
            {
                // A resource with no calculation result gets a null rate instead of failing the
                // lookup.
                decimal? resourceScheduleResult = resourceResultsById.TryGetValue(r.Id, out var resourceCalculationResult)
                    ? resourceCalculationResult.CalculatedRate
                    : (decimal?)null;

                // The escalation value is the sum of the resource's per-date values; a resource
                // with no entry gets zero. For example, per-date values of 100 and 250 give 350.
                // Both branches call ToDto with the same arguments except this total.
                return summarisedResourceEscalationValues.ResourceValuesPerDatePerId.TryGetValue(r.Id, out var resourceValuesForDate)
                    ? _resourceUseInProjectDtoDomainService.ToDto(fact.ProjectId, r.Id, resourceScheduleResult, estimatedCosts, resourceResultsById,
                        resourceValuesForDate.Values.Sum())
                    : _resourceUseInProjectDtoDomainService.ToDto(fact.ProjectId, r.Id, resourceScheduleResult, estimatedCosts, resourceResultsById,
                        decimal.Zero);
            }).WithoutNullElements().ToArray()));
        }
    }
}
