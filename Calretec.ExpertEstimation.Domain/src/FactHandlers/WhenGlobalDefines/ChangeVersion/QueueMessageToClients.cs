/*
 * Reacts to a GlobalDefinesVersionChangedFact by queuing a GlobalDefinesVersionChangedMessage that
 * carries the project id and the fact's new version unchanged.
 */
using Calretec.ExpertEstimation.Domain.Facts.GlobalDefineFacts;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.GlobalDefines;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenGlobalDefines.ChangeVersion
{
    public class QueueMessageToClients
        : EventHandlerBase, IHandle<GlobalDefinesVersionChangedFact>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(GlobalDefinesVersionChangedFact fact)
        {
            var message = new GlobalDefinesVersionChangedMessage(fact.ProjectId, fact.NewVersion);
            UnitOfWork.QueueMessage(message);
        }
    }
}
