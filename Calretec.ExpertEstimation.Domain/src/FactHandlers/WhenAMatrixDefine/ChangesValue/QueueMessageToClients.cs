/*
 * Turns a change to a matrix define's value into a MatrixDefineValueChangedMessage. The message is
 * queued on the unit of work and carries the project id, the matrix id, the define's name and its
 * new value.
 */
using Calretec.ExpertEstimation.Domain.Facts.MatrixDefines;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixDefine.ChangesValue
{
    public class QueueMessageToClients :
        EventHandlerBase,
        IHandle<MatrixDefineValueChanged>
    {
        public QueueMessageToClients(
            IUnitOfWork unitOfWork
        ) : base(unitOfWork)
        {
        }

        /// <summary>
        /// The define is identified by its Name, and the value is copied from the fact unchanged.
        /// </summary>
        public void Handle(MatrixDefineValueChanged fact)
        {
            UnitOfWork.QueueMessage(
                new MatrixDefineValueChangedMessage(
                    fact.ProjectId,
                    fact.MatrixId,
                    fact.MatrixDefine.Name,
                    fact.MatrixDefine.Value
                )
            );
        }
    }
}
