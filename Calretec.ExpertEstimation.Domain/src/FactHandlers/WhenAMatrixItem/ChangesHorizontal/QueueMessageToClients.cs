/*
 * Queues a MatrixItemHorizontalChangedMessage with the project, matrix and item ids and the item's
 * new Horizontal value.
 */
using Calretec.ExpertEstimation.Domain.Facts.MatrixItems;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixItem.ChangesHorizontal
{
    public class QueueMessageToClients :
        EventHandlerBase,
        IHandle<MatrixItemHorizontalChanged>
    {
        public QueueMessageToClients(
            IUnitOfWork unitOfWork
        ) : base(unitOfWork)
        {

        }

        /// <summary>
        /// The values are copied from the fact unchanged, and no repository lookup is made.
        /// </summary>
        public void Handle(MatrixItemHorizontalChanged fact)
        {
            UnitOfWork.QueueMessage(
                new MatrixItemHorizontalChangedMessage(
                    fact.ProjectId,
                    fact.MatrixId,
                    fact.MatrixItemId,
                    fact.Horizontal
                )
            );
        }
    }
}
