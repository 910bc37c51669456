/*
 * Gathers attribute sort order changes from every fact handled by one instance into one client
 * message. The first fact queues the message with the shared dictionary, and each fact then
 * records its attribute's new sort order under its matrix id in that same dictionary, so queuing
 * happens only once per instance.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixAttribute.ChangesSortOrder {
  public class QueueMessageToClients : EventHandlerBase,
                                       IHandle<MatrixAttributeSortOrderChanged>,
                                       IHandleFacts {
    private          Boolean                                                                   _isQueued;
    /// <summary>
    /// Matrix id to a per-matrix collection of sort orders keyed by attribute id.
    /// </summary>
    private readonly Dictionary<Guid, WebServices.Messages.Matrix.NestedCollectionDtos.MatrixAttributeSortOrdersDto> _newAttributeSortOrdersByIdByMatrixId =
      new Dictionary<Guid, WebServices.Messages.Matrix.NestedCollectionDtos.MatrixAttributeSortOrdersDto>();


    public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }


    public void Handle(MatrixAttributeSortOrderChanged fact) {
      // Queued before the data is written, so on the first fact the dictionary is still empty when
      // the message is built.
      if (!this._isQueued) {
        this.UnitOfWork.QueueMessage(new MatrixAttributeSortOrderChangedMessage(fact.ProjectId, _newAttributeSortOrdersByIdByMatrixId));
        this._isQueued = true;
      }

      // Creates the per-matrix entry when this matrix id has not been seen yet.
      if (!_newAttributeSortOrdersByIdByMatrixId.ContainsKey(fact.MatrixId)) {
        _newAttributeSortOrdersByIdByMatrixId[fact.MatrixId] = new WebServices.Messages.Matrix.NestedCollectionDtos.MatrixAttributeSortOrdersDto();
      }

      // A repeated attribute id overwrites the earlier sort order, so the latest fact wins.
      _newAttributeSortOrdersByIdByMatrixId[fact.MatrixId].SortOrdersByAttributeId[fact.MatrixAttributeId] = fact.SortOrder;
    }
  }
}
