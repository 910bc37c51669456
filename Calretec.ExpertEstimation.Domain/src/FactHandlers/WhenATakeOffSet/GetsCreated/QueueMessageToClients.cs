/*
 * Announces a newly added take-off set to clients with two queued messages, one after the other.
 * The first carries the set converted to a with-attributes DTO. The second reports the fact's
 * HasTakeOffSets flag as a count change.
 */
using Calretec.ExpertEstimation.Domain.Facts.TakeOffSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.TakeOffs;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenATakeOffSet.GetsCreated
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<TakeOffSetAdded>
    {
        /// <summary>
        /// Converts a take-off set into the with-attributes DTO sent to clients. The paste and
        /// re-insert handlers use the same conversion.
        /// </summary>
        private readonly ITakeOffSetDtoDomainService _takeOffSetDtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork, ITakeOffSetDtoDomainService takeOffSetDtoDomainService)
            : base(unitOfWork)
        {
            _takeOffSetDtoDomainService = takeOffSetDtoDomainService;
        }

        public void Handle(TakeOffSetAdded fact)
        {
            // The DTO is built inside the initializer, so the set message is queued only if the
            // conversion succeeds.
            UnitOfWork.QueueMessage(new TakeOffSetAddedMessage(fact.ProjectId)
                                    {
                                        TakeOffSet = _takeOffSetDtoDomainService.ToTakeOffSetWithAttributesDto(fact.TakeOffSet)
                                    });

            // Queued second, after the set message. The flag is taken from the fact as it is and
            // is not recomputed here.
            UnitOfWork.QueueMessage(new TakeOffSetsCountChangedMessage(fact.ProjectId, fact.HasTakeOffSets));
        }
    }
}
