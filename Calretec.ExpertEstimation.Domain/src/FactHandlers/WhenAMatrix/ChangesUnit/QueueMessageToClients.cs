using Calretec.ExpertEstimation.Domain.Facts.Matrices;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrix.ChangesUnit
{
    /// <summary>
    /// Queue a message to each of the client browser windows to indicate that a matrix unit has changed.
    /// </summary>
    public class QueueMessageToClients : EventHandlerBase, IHandle<MatrixUnitChanged>
    {
        /// <summary>
        /// Tells clients the matrix's new unit so open views can refresh it.
        /// </summary>
        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(MatrixUnitChanged fact)
        {
            // Sends the matrix's current unit as it is when the handler runs, not a value stored
            // on the fact.
            UnitOfWork.QueueMessage(new MatrixUnitChangedMessage(fact.ProjectId)
                                    {
                                        MatrixId = fact.Matrix.Id,
                                        Unit     = fact.Matrix.Unit
                                    });
        }
    }
}
