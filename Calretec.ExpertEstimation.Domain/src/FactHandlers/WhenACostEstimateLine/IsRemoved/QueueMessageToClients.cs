/*
 * Gathers the tags of removed cost estimate lines into a single client message per handler
 * instance. It handles two fact types that share one flag and one dictionary. The domain-model
 * type is first translated to entity lines, and then both types go through the same helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CostEstimates;
using Calretec.ExpertEstimation.WebServices.Messages.CostEstimate;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACostEstimateLine.IsRemoved;

public class QueueMessageToClients : EventHandlerBase, IHandle<CostEstimateLinesRemoved>, IHandle<CostEstimateLinesRemovedDomainModel>
{
    private readonly ITagsExtractorDomainService _tagsExtractorDomainService;
    /// <summary>
    /// The flag is shared by both Handle overloads, so a mix of the two fact types still yields one
    /// message.
    /// </summary>
    private bool _removedTagsMessageQueued;
    private readonly Dictionary<string, int> _removedTagsDictionary = new();

    public QueueMessageToClients(IUnitOfWork unitOfWork, ITagsExtractorDomainService tagsExtractorDomainService) : base(unitOfWork)
    {
        _tagsExtractorDomainService = tagsExtractorDomainService;
    }

    public void Handle(CostEstimateLinesRemoved fact)
    {
        QueueTagsRemovedMessage(fact.ProjectId, fact.Items);
    }

    /// <summary>
    /// The project id passed to the message comes from whichever fact arrives first.
    /// </summary>
    private void QueueTagsRemovedMessage(Guid projectId, ICostEstimateLine[] costEstimateLines)
    {
        if (!_removedTagsMessageQueued)
        {
            UnitOfWork.QueueMessage(new CostEstimateLineTagsRemovedMessage(projectId)
                                    {
                                        Tags = _removedTagsDictionary
                                    });

            _removedTagsMessageQueued = true;
        }

        foreach (var tag in _tagsExtractorDomainService.GetTags(costEstimateLines))
        {
            // GetValueOrDefault returns 0 for a new tag, so b=2 followed by b=3 stores b=5.
            _removedTagsDictionary[tag.Key] = _removedTagsDictionary.GetValueOrDefault(tag.Key) + tag.Value;
        }
    }

    public void Handle(CostEstimateLinesRemovedDomainModel fact)
    {
        // First translate domain facts to entity facts, than pass it to the ICostEstimateLine overload
        var costEstimateLines = fact.Items.Select(CostEstimateLineTranslation.ToEntity).ToArray();
        QueueTagsRemovedMessage(fact.ProjectId, costEstimateLines);
    }
}
