/*
 * For each managed-defines update on an overhead schedule item, queues one message to clients
 * carrying the project, the item id and the new defines converted to a DTO list.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesManagedDefines
{
    public class QueueMessageToClients : EventHandlerBase,
        IHandle<OverheadCostScheduleItemManagedDefinesUpdated>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork,
            IManagedDefinesDtoDomainService managedDefineDtoDomainService) : base(unitOfWork)
        {
            _managedDefineDtoDomainService = managedDefineDtoDomainService;
        }

        /// <summary>
        /// Unlike the batching handlers for quantity changes, this queues a separate message for
        /// every fact, with no state kept between calls.
        /// </summary>
        public void Handle(OverheadCostScheduleItemManagedDefinesUpdated fact)
        {
            UnitOfWork.QueueMessage(new ScheduleItemManagedDefinesUpdatedMessage(fact.ProjectId, fact.ScheduleItemId,
                    _managedDefineDtoDomainService.CreateDefinesListDto(fact.ProjectId, fact.ManagedDefines)
            ));
        }

        private readonly IManagedDefinesDtoDomainService _managedDefineDtoDomainService;
    }
}
