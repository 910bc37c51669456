/*
 * Turns a matrix rename fact into one queued client message. The message carries the project, the
 * client id from the fact, the matrix id and the matrix's new name.
 */
using Calretec.ExpertEstimation.Domain.Facts.Matrices;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrix.ChangesName
{
    /// <summary>
    /// Queue a message to each of the client browsers to update matrix names displayed.
    /// </summary>
    public class QueueMessageToClients: EventHandlerBase, IHandle<MatrixNameChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(MatrixNameChanged fact)
        {
            // Unlike the other matrix messages here, this one also takes the fact's ClientId in
            // its constructor. The name is read from the matrix when the fact is handled.
            UnitOfWork.QueueMessage(new MatrixNameChangedMessage(fact.ProjectId, fact.ClientId)
                                    {
                                        MatrixId = fact.Matrix.Id,
                                        Name     = fact.Matrix.Name
                                    });
        }
    }
}
