/*
 * Queues one removal message per deleted-attributes fact, listing the deleted attributes as DTOs
 * together with the project and matrix ids. Nothing is batched across facts.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixAttribute.GetsRemoved {
  public class QueueMessageToClients : EventHandlerBase,
                                       IHandle<MatrixAttributesDeleted>,
                                       IHandleFacts {
    private readonly IMatrixAttributeDtoDomainService _matrixAttributeDtoDomainService;


    public QueueMessageToClients(IUnitOfWork unitOfWork, IMatrixAttributeDtoDomainService matrixAttributeDtoDomainService) : base(unitOfWork) {
      _matrixAttributeDtoDomainService = matrixAttributeDtoDomainService;
    }


    public void Handle(MatrixAttributesDeleted fact) {
      // ToArray converts all deleted attributes to DTOs before the message is built, so the
      // message receives a finished array.
      var deletedAttributeDtos = fact.DeletedMatrixAttributes
                                     .Select(a => this._matrixAttributeDtoDomainService.ToDto(a))
                                     .ToArray();

      // A new message is queued on every call, so two facts produce two messages.
      this.UnitOfWork.QueueMessage(new MatrixAttributesRemovedMessage(fact.ProjectId, fact.MatrixId, deletedAttributeDtos));
    }
  }
}
