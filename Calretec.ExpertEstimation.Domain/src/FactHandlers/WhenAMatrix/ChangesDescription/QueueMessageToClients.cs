using Calretec.ExpertEstimation.Domain.Facts.Matrices;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrix.ChangesDescription
{
    /// <summary>
    /// Queue a message to each of the client browser windows to indicate that a matrix description has changed.
    /// </summary>
    public class QueueMessageToClients: EventHandlerBase, IHandle<MatrixDescriptionChanged>
    {
        /// <summary>
        /// Tells clients the matrix's new description.
        /// </summary>
        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(MatrixDescriptionChanged fact)
        {
            // Sends the matrix's current description as it is when the handler runs.
            UnitOfWork.QueueMessage(new MatrixDescriptionChangedMessage(fact.ProjectId)
                                    {
                                        MatrixId = fact.Matrix.Id,
                                        Description = fact.Matrix.Description
                                    });
        }
    }
}
