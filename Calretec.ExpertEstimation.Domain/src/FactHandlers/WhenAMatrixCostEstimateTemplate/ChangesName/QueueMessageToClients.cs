/*
 * Queues a client message with a template's id, matrix id and name each time its name changes;
 * each fact gets its own message.
 */
using Calretec.ExpertEstimation.Domain.Facts.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixCostEstimateTemplate.ChangesName {
  public class QueueMessageToClients : EventHandlerBase,
                                       IHandle<MatrixCostEstimateTemplateNameChanged>,
                                       IHandleFacts {
    public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }


    public void Handle(MatrixCostEstimateTemplateNameChanged fact) {
      // Values are read from fact.Template when the message is built.
      this.UnitOfWork.QueueMessage(
        new MatrixCostEstimateTemplateNameChangedMessage(fact.ProjectId) {
          Id       = fact.Template.Id,
          MatrixId = fact.Template.MatrixId,
          Name     = fact.Template.Name,
        }
      );
    }
  }
}
