/*
 * Gathers attribute type changes from every fact handled by one instance into a single client
 * message. The first fact queues the message and hands it the shared dictionary instance, and each
 * fact, the first included, then writes its change into that same dictionary. Queuing therefore
 * happens once per instance no matter how many facts arrive.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixAttribute.ChangesAttributeType {
  public class QueueMessageToClients : EventHandlerBase,
                                       IHandle<MatrixAttributeTypeChanged>,
                                       IHandleFacts {
    private          Boolean                                                                _isQueued;
    /// <summary>
    /// Keyed by matrix id, each entry maps attribute ids to their types, so changes to several
    /// matrices in one instance share one message.
    /// </summary>
    private readonly Dictionary<Guid, WebServices.Messages.Matrix.NestedCollectionDtos.MatrixAttributeTypesByIdDto> _newAttributeTypesByIdByMatrixId =
      new Dictionary<Guid, WebServices.Messages.Matrix.NestedCollectionDtos.MatrixAttributeTypesByIdDto>();


    public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }


    public void Handle(MatrixAttributeTypeChanged fact) {
      // This runs before the dictionary is filled, so on the first fact the message is built while
      // the dictionary is still empty.
      if (!this._isQueued) {
        this.UnitOfWork.QueueMessage(new MatrixAttributeTypeChangedMessage(fact.ProjectId, this._newAttributeTypesByIdByMatrixId));
        this._isQueued = true;
      }

      // An entry is created the first time a matrix id is seen.
      if (!_newAttributeTypesByIdByMatrixId.ContainsKey(fact.MatrixId)) {
        _newAttributeTypesByIdByMatrixId[fact.MatrixId] = new WebServices.Messages.Matrix.NestedCollectionDtos.MatrixAttributeTypesByIdDto();
      }

      // Indexer assignment overwrites, so if one attribute changes twice, only the later type
      // remains.
      _newAttributeTypesByIdByMatrixId[fact.MatrixId].AttributeTypesById[fact.MatrixAttributeId] = fact.AttributeType;
    }
  }
}
