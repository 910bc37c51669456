/*
 * Gathers added cost estimate templates across facts into a single client message per instance,
 * grouped by matrix and paired with each matrix's name. The first fact queues the message with the
 * shared dictionary and list, and every fact then fills those same instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixCostEstimateTemplate.GetsCreated {
  public class QueueMessageToClients : EventHandlerBase,
                                       IHandle<MatrixCostEstimateTemplatesAdded>,
                                       IHandleFacts {
    private readonly IMatrixCostEstimateTemplateDtoDomainService _dtoService;
    /// <summary>
    /// Set after the first queue so that later facts only add data.
    /// </summary>
    private          Boolean                                _messageQueued;

    /// <summary>
    /// Assignment by key means a later fact for the same matrix replaces the stored name.
    /// </summary>
    private readonly Dictionary<Guid, String> _matrixNameByMatrixId = new Dictionary<Guid, String>();
    /// <summary>
    /// Holds one group per matrix id, each with its template DTOs.
    /// </summary>
    private readonly List<AddedTemplates>     _addedTemplates       = new List<AddedTemplates>();


    public QueueMessageToClients(IUnitOfWork unitOfWork, IMatrixCostEstimateTemplateDtoDomainService dtoService) : base(unitOfWork) {
      _dtoService = dtoService;
    }


    public void Handle(MatrixCostEstimateTemplatesAdded fact) {
      // Queued before any data is stored, so on the first fact both collections are still empty
      // when the message is built.
      if (!this._messageQueued) {
        this.UnitOfWork.QueueMessage(
          new MatrixCostEstimateTemplateAddedMessage(fact.ProjectId) {
            MatrixNameByMatrixId = _matrixNameByMatrixId,
            AddedTemplates       = this._addedTemplates,
          }
        );
        _messageQueued = true;
      }

      _matrixNameByMatrixId[fact.MatrixId] = fact.MatrixName;

      // There is at most one group per matrix id, because a group is only added when this lookup
      // finds none, so SingleOrDefault finds either that group or null.
      var addedTemplates = _addedTemplates.SingleOrDefault(i => i.MatrixId == fact.MatrixId);

      if (addedTemplates == null) {
        addedTemplates = new AddedTemplates { MatrixId = fact.MatrixId };
        _addedTemplates.Add(addedTemplates);
      }

      // Templates are appended, not merged, so two facts for one matrix with 2 and 3 templates
      // leave 5 DTOs in its group.
      addedTemplates.Templates.AddRange(fact.NewMatrixCostEstimateTemplates.Select(t => this._dtoService.ToDto(t)));
    }
  }
}
