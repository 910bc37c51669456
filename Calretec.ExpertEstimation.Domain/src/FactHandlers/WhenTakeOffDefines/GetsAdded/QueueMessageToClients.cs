/*
 * Collects the take-off defines added across every fact that this handler instance receives, and
 * queues a single message to clients. The first Handle call queues the message with the instance's
 * list; later calls only add to that list.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.TakeOffDefines;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.WebServices.Messages.TakeOffs;



namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenTakeOffDefines.GetsAdded
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<TakeOffDefinesAdded>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(TakeOffDefinesAdded fact)
        {
            this._addedDefines.AddRange(fact.NewTakeOffDefines.Select(tod =>
            new GlobalDefineDto
            {
                Name = tod.Name,
                Description = tod.Description,
                Value = tod.Value
            })
            .ToArray());


            // After the first message is queued, later facts only add to _addedDefines. Their
            // project id is not used.
            if (this._messageQueued) { return; }

            this.UnitOfWork.QueueMessage(
                new TakeOffDefinesAddedMessage(fact.ProjectId, this._addedDefines)
            );
            this._messageQueued = true;
        }

        /// <summary>
        /// This state lives on the instance, so the one-message behavior depends on the same
        /// handler instance receiving the facts.
        /// </summary>
        private bool _messageQueued = false;

        private readonly List<GlobalDefineDto> _addedDefines = new List<GlobalDefineDto>();
    }
}
