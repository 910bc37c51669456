/*
 * Turns newly added matrix attributes into DTOs and gathers them across facts into one client
 * message per instance. Each fact appends its DTOs to the shared list, skipping ids already
 * present, and the first fact then queues the message with that list.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixAttribute.GetsCreated {
  public class QueueMessageToClients : EventHandlerBase,
                                       IHandle<MatrixAttributesAdded>,
                                       IHandleFacts {
    private readonly IMatrixAttributeDtoDomainService         _matrixAttributeDtoDomainService;
    private          Boolean                                  _isQueued;
    /// <summary>
    /// Holds at most one DTO per attribute id from earlier facts; later duplicates are filtered out
    /// before they are added.
    /// </summary>
    private readonly List<MatrixAttributeMetadataDto> _dtos = new List<MatrixAttributeMetadataDto>();


    public QueueMessageToClients(IUnitOfWork unitOfWork, IMatrixAttributeDtoDomainService matrixAttributeDtoDomainService) : base(unitOfWork) {
      _matrixAttributeDtoDomainService = matrixAttributeDtoDomainService;
    }


    public void Handle(MatrixAttributesAdded fact) {
      // ToArray runs ToDto once for each new attribute before the id filter; a DTO whose Id
      // already exists in the list is dropped. For example, if attributes A and B were added
      // earlier and a fact brings B and C, only C is appended.
      _dtos.AddRange(
        fact.NewMatrixAttributes
            .Select(a => _matrixAttributeDtoDomainService.ToDto(a))
            .ToArray()
            .Where(r => !_dtos.Any(d => d.Id == r.Id))
      );

      // Unlike the change handlers, the list is filled before queuing, so the first fact's DTOs
      // are already present when the message is created.
      if (!_isQueued) {
        this.UnitOfWork.QueueMessage(new MatrixAttributesAddedMessage(fact.ProjectId, _dtos));
        _isQueued = true;
      }
    }
  }
}
