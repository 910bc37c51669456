/*
 * Passes a changed attribute value of a matrix item on to clients. It queues a
 * MatrixItemAttributeValueChangedMessage with the project, matrix, item and attribute ids and the
 * new value.
 */
using Calretec.ExpertEstimation.Domain.Facts.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixItem.ChangesAttributeValue
{
    public class QueueMessageToClients :
        EventHandlerBase,
        IHandle<MatrixItemAttributeValueChanged>
    {
        public QueueMessageToClients(
            IUnitOfWork unitOfWork
        ) : base(unitOfWork)
        {
        }

        /// <summary>
        /// Nothing is looked up or checked here; the fact's fields are copied into the message as
        /// they arrive.
        /// </summary>
        public void Handle(MatrixItemAttributeValueChanged fact)
        {
            UnitOfWork.QueueMessage(
                new MatrixItemAttributeValueChangedMessage(
                    fact.ProjectId,
                    fact.MatrixId,
                    fact.MatrixItemId,
                    fact.MatrixAttributeId,
                    fact.Value
                )
            );
        }
    }
}
