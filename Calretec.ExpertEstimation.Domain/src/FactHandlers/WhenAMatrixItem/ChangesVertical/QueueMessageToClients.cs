/*
 * Queues a MatrixItemVerticalChangedMessage with the project, matrix and item ids and the item's
 * new Vertical value.
 */
using Calretec.ExpertEstimation.Domain.Facts.MatrixItems;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixItem.ChangesVertical
{
    public class QueueMessageToClients :
        EventHandlerBase,
        IHandle<MatrixItemVerticalChanged>
    {
        public QueueMessageToClients(
            IUnitOfWork unitOfWork
        ) : base(unitOfWork)
        {

        }

        /// <summary>
        /// The values are copied from the fact unchanged, and no repository lookup is made.
        /// </summary>
        public void Handle(MatrixItemVerticalChanged fact)
        {
            UnitOfWork.QueueMessage(
                new MatrixItemVerticalChangedMessage(
                    fact.ProjectId,
                    fact.MatrixId,
                    fact.MatrixItemId,
                    fact.Vertical
                )
            );
        }
    }
}
