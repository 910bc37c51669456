/*
 * Sends clients the updated managed defines of a direct cost schedule item, converting them to a
 * defines list DTO through the managed defines DTO service. Unlike the batching handlers, there is
 * no flag here, so every fact queues its own message.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesManagedDefines
{
    public class QueueMessageToClients: EventHandlerBase, IHandle<DirectCostScheduleItemManagedDefinesUpdated>, IHandleFacts
    {
        private readonly IManagedDefinesDtoDomainService _managedDefineDtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork, IManagedDefinesDtoDomainService managedDefineDtoDomainService)
           : base(unitOfWork)
        {
            _managedDefineDtoDomainService = managedDefineDtoDomainService;
        }

        public void Handle(DirectCostScheduleItemManagedDefinesUpdated fact)
        {
            // The DTO is built when the fact is handled, from the project id and the defines
            // carried by the fact.
            UnitOfWork.QueueMessage(
                new ScheduleItemManagedDefinesUpdatedMessage(fact.ProjectId, fact.ScheduleItemId, _managedDefineDtoDomainService.CreateDefinesListDto(fact.ProjectId, fact.ManagedDefines)));
        }
    }
}
