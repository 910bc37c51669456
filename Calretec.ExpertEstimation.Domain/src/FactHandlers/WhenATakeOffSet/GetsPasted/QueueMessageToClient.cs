/*
 * Forwards a pasted take-off set to clients as a TakeOffSetPastedMessage. The message holds the
 * set converted by the injected DTO service into its with-attributes form.
 */
using Calretec.ExpertEstimation.Domain.Facts.TakeOffSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.TakeOffs;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenATakeOffSet.GetsPasted
{
    public class QueueMessageToClient : EventHandlerBase, IHandle<TakeOffSetPasted>
    {
        /// <summary>
        /// Shared conversion service, the same one the created and re-inserted handlers use.
        /// </summary>
        private readonly ITakeOffSetDtoDomainService _takeOffSetDtoDomainService;

        public QueueMessageToClient(IUnitOfWork unitOfWork, ITakeOffSetDtoDomainService takeOffSetDtoDomainService)
            : base(unitOfWork)
        {
            _takeOffSetDtoDomainService = takeOffSetDtoDomainService;
        }

        public void Handle(TakeOffSetPasted fact)
        {
            // Unlike creation, no count-changed message is queued for a paste. Only the set itself
            // is sent.
            UnitOfWork.QueueMessage(new TakeOffSetPastedMessage(fact.ProjectId)
                                    {
                                        TakeOffSet = _takeOffSetDtoDomainService.ToTakeOffSetWithAttributesDto(fact.TakeOffSet)
                                    });
        }
    }
}
