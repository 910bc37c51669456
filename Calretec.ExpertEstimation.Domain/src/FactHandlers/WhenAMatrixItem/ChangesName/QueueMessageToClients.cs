/*
 * Queues a MatrixItemNameChangedMessage with the project, matrix and item ids and the new name
 * when a matrix item is renamed.
 */
using Calretec.ExpertEstimation.Domain.Facts.MatrixItems;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixItem.ChangesName
{
    public class QueueMessageToClients :
        EventHandlerBase,
        IHandle<MatrixItemNameChanged>
    {
        public QueueMessageToClients(
            IUnitOfWork unitOfWork
        ) : base(unitOfWork)
        {
        }

        /// <summary>
        /// A second handler in this namespace also schedules a recalculation of the renamed item.
        /// </summary>
        public void Handle(MatrixItemNameChanged fact)
        {
            UnitOfWork.QueueMessage(
                new MatrixItemNameChangedMessage(
                    fact.ProjectId,
                    fact.MatrixId,
                    fact.MatrixItemId,
                    fact.MatrixItemName
                )
            );
        }
    }
}
