/*
 * Handles deleted cost estimate templates with two client messages. A tag removal message is
 * queued once per instance and shares a dictionary that adds up tag counts across all facts. A
 * template removal message is queued for every fact with that fact's deleted templates as DTOs.
 * Tag processing runs first in each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Facts.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.CostEstimate;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixCostEstimateTemplate.GetsDeleted {
  public class QueueMessageToClients : EventHandlerBase,
                                       IHandle<MatrixCostEstimateTemplatesDeleted>,
                                       IHandleFacts {
    private readonly IMatrixCostEstimateTemplateDtoDomainService _dtoService;
    private readonly ITagsExtractorDomainService                 _tagsExtractorDomainService;
    /// <summary>
    /// Tag key to a summed count over all facts handled by this instance.
    /// </summary>
    private readonly Dictionary<String, Int32>                   _removedTagsDictionary = new Dictionary<String, Int32>();

    /// <summary>
    /// Ensures the tag message is queued only once per instance.
    /// </summary>
    private Boolean _removedTagsMessageQueued;


    public QueueMessageToClients(
      IUnitOfWork                          unitOfWork,
      IMatrixCostEstimateTemplateDtoDomainService dtoService,
      ITagsExtractorDomainService          tagsExtractorDomainService
    ) : base(unitOfWork) {
      _dtoService                 = dtoService;
      _tagsExtractorDomainService = tagsExtractorDomainService;
    }


    public void Handle(MatrixCostEstimateTemplatesDeleted fact) {
      // The tag message is therefore queued before the first template removal message.
      QueueTagsRemovedMessage(fact);

      // Unlike the tag message, this one is not batched, so each fact adds its own removal
      // message.
      this.UnitOfWork.QueueMessage(
        new MatrixCostEstimateTemplateRemovedMessage(fact.ProjectId, fact.MatrixId, fact.MatrixName) {
          Removed = fact.DeletedMatrixCostEstimateTemplates
                        .Select(t => this._dtoService.ToDto(t))
                        .ToList(),
        }
      );
    }


    /// <summary>
    /// Queues the tag message on the first call and then adds the tags of this fact's deleted
    /// templates, taken from their cost estimates, to the shared dictionary.
    /// </summary>
    private void QueueTagsRemovedMessage(MatrixCostEstimateTemplatesDeleted fact) {
      if (!_removedTagsMessageQueued) {
        this.UnitOfWork.QueueMessage(
          new CostEstimateLineTagsRemovedMessage(fact.ProjectId) {
            Tags = this._removedTagsDictionary,
          }
        );

        this._removedTagsMessageQueued = true;
      }

      // Tags are read from the cost estimates of the deleted templates only.
      var tags = this._tagsExtractorDomainService.GetTags(fact.DeletedMatrixCostEstimateTemplates.Select(i => i.CostEstimate));

      // Counts add up per key: tag "x" with 2 in one fact and 3 in the next ends at 5. A new key
      // starts at 0 so that += can be used.
      foreach (var tag in tags) {
        if (!this._removedTagsDictionary.ContainsKey(tag.Key)) {
          this._removedTagsDictionary.Add(tag.Key, 0);
        }

        this._removedTagsDictionary[tag.Key] += tag.Value;
      }
    }
  }
}
