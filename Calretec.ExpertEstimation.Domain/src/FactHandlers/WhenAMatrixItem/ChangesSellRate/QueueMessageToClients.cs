/*
 * Forwards each sell rate change to clients by queueing a message on the unit of work. The message
 * carries the project id, the matrix item id and the new rate, and no calculation is scheduled.
 */
using Calretec.ExpertEstimation.Domain.Facts.MatrixItems;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixItem.ChangesSellRate
{
    /// <summary>
    /// Sends the new sell rate of one matrix item to clients.
    /// </summary>
    public class QueueMessageToClients : EventHandlerBase, IHandle<MatrixItemSellRateChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(MatrixItemSellRateChanged fact)
        {
            UnitOfWork.QueueMessage(new MatrixItemSellRateChangedMessage(fact.ProjectId, fact.MatrixItemId, fact.SellRate));
        }
    }
}
