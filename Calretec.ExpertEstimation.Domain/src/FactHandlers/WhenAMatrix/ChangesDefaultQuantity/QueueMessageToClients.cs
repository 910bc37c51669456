using Calretec.ExpertEstimation.Domain.Facts.Matrices;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrix.ChangesDefaultQuantity
{
    /// <summary>
    /// Queue a message to each of the client browser windows to indicate that a matric's default quantity has changed.
    /// </summary>
    public class QueueMessageToClients: EventHandlerBase, IHandle<MatrixDefaultQuantityChanged>
    {
        /// <summary>
        /// Tells clients the matrix's new default quantity.
        /// </summary>
        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(MatrixDefaultQuantityChanged fact)
        {
            // Sends the matrix's current default quantity as it is when the handler runs.
            UnitOfWork.QueueMessage(new MatrixDefaultQuantityChangedMessage(fact.ProjectId)
                                    {
                                        MatrixId = fact.Matrix.Id,
                                        DefaultQuantity = fact.Matrix.DefaultQuantity
                                    });
        }
    }
}
