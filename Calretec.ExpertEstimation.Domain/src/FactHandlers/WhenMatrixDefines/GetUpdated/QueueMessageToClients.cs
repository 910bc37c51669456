/*
 * Handles MatrixDefinesUpdated by queuing a MatrixDefinesUpdatedMessage on the unit of work. The
 * message carries the project id, the matrix id and the updated defines, taken straight from the
 * fact.
 */
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.MatrixDefines;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenMatrixDefines.GetUpdated
{
    public class QueueMessageToClients: EventHandlerBase,
        IHandle<MatrixDefinesUpdated>,
        IHandleFacts
    {
        public QueueMessageToClients(
            IUnitOfWork unitOfWork
        )
            : base(unitOfWork)
        {  }
        
        public void Handle(MatrixDefinesUpdated fact)
        {
            // One message is queued per fact; nothing is filtered or merged here.
            UnitOfWork.QueueMessage(new MatrixDefinesUpdatedMessage
            (
                fact.ProjectId,
                fact.MatrixId,
                fact.UpdatedMatrixDefines
            ));
        }
    }
}
