/*
 * Forwards a re-inserted take-off set to clients as a TakeOffSetReInsertedMessage. The message
 * carries the set converted to its with-attributes DTO.
 */
using Calretec.ExpertEstimation.Domain.Facts.TakeOffSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.TakeOffs;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenATakeOffSet.GetsReInserted
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<TakeOffSetReInserted>
    {
        /// <summary>
        /// Shared conversion service, also used by the created and pasted handlers.
        /// </summary>
        private readonly ITakeOffSetDtoDomainService _takeOffSetDtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork, ITakeOffSetDtoDomainService takeOffSetDtoDomainService)
            : base(unitOfWork)
        {
            _takeOffSetDtoDomainService = takeOffSetDtoDomainService;
        }

        public void Handle(TakeOffSetReInserted fact)
        {
            // No count-changed message follows here, unlike the created and removed handlers. Only
            // the set message is queued.
            UnitOfWork.QueueMessage(new TakeOffSetReInsertedMessage(fact.ProjectId)
                                    {
                                        TakeOffSet = _takeOffSetDtoDomainService.ToTakeOffSetWithAttributesDto(fact.TakeOffSet)
                                    });
        }
    }
}
