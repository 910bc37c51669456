/*
 * Gathers attribute description changes from every fact handled by one instance into a single
 * client message. The first fact queues the message and hands it the same dictionary instance that
 * this and every later fact write into, grouped by matrix. The flag ensures the message is queued
 * once per instance.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixAttribute.ChangesDescription {
  public class QueueMessageToClients : EventHandlerBase,
                                       IHandle<MatrixAttributeDescriptionChanged>,
                                       IHandleFacts {
    private          Boolean                                                                   _isQueued;
    /// <summary>
    /// Maps matrix id to a per-matrix collection of descriptions keyed by attribute id.
    /// </summary>
    private readonly Dictionary<Guid, WebServices.Messages.Matrix.NestedCollectionDtos.MatrixAttributeDescriptionsDto> _newAttributeDescriptionsByIdByMatrixId =
      new Dictionary<Guid, WebServices.Messages.Matrix.NestedCollectionDtos.MatrixAttributeDescriptionsDto>();


    public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }


    public void Handle(MatrixAttributeDescriptionChanged fact) {
      // The message is created before this fact's description is stored, so the dictionary is
      // empty at that point on the first call.
      if (!this._isQueued) {
        this.UnitOfWork.QueueMessage(new MatrixAttributeDescriptionChangedMessage(fact.ProjectId, _newAttributeDescriptionsByIdByMatrixId));
        this._isQueued = true;
      }

      // Adds the per-matrix entry the first time a matrix id appears.
      if (!_newAttributeDescriptionsByIdByMatrixId.ContainsKey(fact.MatrixId)) {
        _newAttributeDescriptionsByIdByMatrixId[fact.MatrixId] = new WebServices.Messages.Matrix.NestedCollectionDtos.MatrixAttributeDescriptionsDto();
      }

      // Indexer assignment replaces any earlier description for the same attribute, so the last
      // fact wins.
      _newAttributeDescriptionsByIdByMatrixId[fact.MatrixId].DescriptionsByAttributeId[fact.MatrixAttributeId] = fact.Description;
    }
  }
}
