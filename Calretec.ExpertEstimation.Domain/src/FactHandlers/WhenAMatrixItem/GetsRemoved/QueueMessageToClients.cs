using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.MatrixItems;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixItem.GetsRemoved
{
    /// <summary>
    /// Queue a message to each of the client browser windows to indicate that a matrix item has been removed,
    /// so if any of those browser windows are showing the details of the deleted matrix item then it
    /// needs to close.
    /// </summary>
    public class QueueMessageToClients: EventHandlerBase, IHandle<MatrixItemsDeleted>
    {
        /// <summary>
        /// Tells clients which items of a matrix were removed so views showing them can close.
        /// </summary>
        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(MatrixItemsDeleted fact)
        {
            // A single message carries all the deleted item ids for the one matrix.
            UnitOfWork.QueueMessage(new MatrixItemsRemovedMessage(fact.ProjectId, fact.MatrixId, fact.DeletedMatrixItems.Select(i => i.Id).ToArray()));
        }
    }
}
