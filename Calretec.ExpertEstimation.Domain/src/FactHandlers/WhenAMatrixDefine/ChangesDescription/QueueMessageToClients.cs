/*
 * Turns a change to a matrix define's description into a MatrixDefineDescriptionChangedMessage.
 * The message is queued on the unit of work and carries the project id, the matrix id, the
 * define's name and its new description.
 */
using Calretec.ExpertEstimation.Domain.Facts.MatrixDefines;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixDefine.ChangesDescription
{
    public class QueueMessageToClients :
        EventHandlerBase,
        IHandle<MatrixDefineDescriptionChanged>
    {
        public QueueMessageToClients(
            IUnitOfWork unitOfWork
        ) : base(unitOfWork)
        {
        }

        /// <summary>
        /// Clients are told which define changed by its Name rather than by an id, together with
        /// the matrix and project ids.
        /// </summary>
        public void Handle(MatrixDefineDescriptionChanged fact)
        {
            UnitOfWork.QueueMessage(
                new MatrixDefineDescriptionChangedMessage(
                    fact.ProjectId,
                    fact.MatrixId,
                    fact.MatrixDefine.Name,
                    fact.MatrixDefine.Description
                )
            );
        }
    }
}
