/*
 * Queues a MatrixItemCostEstimateTemplateChangedMessage when a matrix item is given a different
 * cost estimate template. The message carries the project, matrix and item ids and the new
 * template id.
 */
using Calretec.ExpertEstimation.Domain.Facts.MatrixItems;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixItem.ChangesCostEstimateTemplate
{
    public class QueueMessageToClients :
        EventHandlerBase,
        IHandle<MatrixItemCostEstimateTemplateChanged>
    {
        public QueueMessageToClients(
            IUnitOfWork unitOfWork
        ) : base(unitOfWork)
        {
        }

        /// <summary>
        /// A second handler in this namespace reacts to the same fact by scheduling a recalculation
        /// of the item.
        /// </summary>
        public void Handle(MatrixItemCostEstimateTemplateChanged fact)
        {
            UnitOfWork.QueueMessage(
                new MatrixItemCostEstimateTemplateChangedMessage(
                    fact.ProjectId,
                    fact.MatrixId,
                    fact.MatrixItemId,
                    fact.CostEstimateTemplateId
                )
            );
        }
    }
}
