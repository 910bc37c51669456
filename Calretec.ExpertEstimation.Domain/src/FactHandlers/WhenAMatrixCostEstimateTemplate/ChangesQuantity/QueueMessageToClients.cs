/*
 * Queues a client message with a template's id, matrix id and quantity each time its quantity
 * changes; there is no batching across facts.
 */
using Calretec.ExpertEstimation.Domain.Facts.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixCostEstimateTemplate.ChangesQuantity {
  public class QueueMessageToClients : EventHandlerBase,
                                       IHandle<MatrixCostEstimateTemplateQuantityChanged>,
                                       IHandleFacts {
    public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }


    public void Handle(MatrixCostEstimateTemplateQuantityChanged fact) {
      // The quantity sent is whatever fact.Template holds at the moment the message is built.
      this.UnitOfWork.QueueMessage(
        new MatrixCostEstimateTemplateQuantityChangedMessage(fact.ProjectId) {
          Id       = fact.Template.Id,
          MatrixId = fact.Template.MatrixId,
          Quantity = fact.Template.Quantity,
        }
      );
    }
  }
}
