/*
 * Turns a change to a matrix define's sort order into a MatrixDefineSortOrderChangedMessage. The
 * message is queued on the unit of work and carries the project id, the matrix id, the define's
 * name and its new sort order.
 */
using Calretec.ExpertEstimation.Domain.Facts.MatrixDefines;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixDefine.ChangesSortOrder
{
    public class QueueMessageToClients :
        EventHandlerBase,
        IHandle<MatrixDefineSortOrderChanged>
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
        public void Handle(MatrixDefineSortOrderChanged fact)
        {
            UnitOfWork.QueueMessage(
                new MatrixDefineSortOrderChangedMessage(
                    fact.ProjectId,
                    fact.MatrixId,
                    fact.MatrixDefine.Name,
                    fact.MatrixDefine.SortOrder
                )
            );
        }
    }
}
