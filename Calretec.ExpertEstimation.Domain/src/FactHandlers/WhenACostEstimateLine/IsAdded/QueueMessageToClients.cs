/*
 * Gathers the tags of added cost estimate lines into a single client message per handler instance.
 * The first fact queues the message with the dictionary. Every fact then adds the extractor's
 * per-tag counts for its lines into that dictionary.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.WebServices.Messages.CostEstimate;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACostEstimateLine.IsAdded;

public class QueueMessageToClients : EventHandlerBase, IHandle<CostEstimateLinesAdded>
{
    private readonly ITagsExtractorDomainService _tagsExtractorDomainService;
    private bool _addedTagsMessageQueued;
    private readonly Dictionary<string, int> _addedTagsDictionary = new();

    public QueueMessageToClients(IUnitOfWork unitOfWork, ITagsExtractorDomainService tagsExtractorDomainService) : base(unitOfWork)
    {
        _tagsExtractorDomainService = tagsExtractorDomainService;
    }


    public void Handle(CostEstimateLinesAdded fact)
    {
        QueueTagsAddedMessage(fact);
    }

    private void QueueTagsAddedMessage(CostEstimateLinesAdded fact)
    {
        // There is no blank check here, so the first fact queues the message even when its lines
        // yield no tags.
        if (!_addedTagsMessageQueued)
        {
            UnitOfWork.QueueMessage(new CostEstimateLineTagsAddedMessage(fact.ProjectId)
                                    {
                                        Tags = _addedTagsDictionary
                                    });

            _addedTagsMessageQueued = true;
        }

        // The extractor takes the fact's line items directly. For example, counts x=1 and then x=4
        // from two facts give x=5.
        foreach (var tag in _tagsExtractorDomainService.GetTags(fact.Items))
        {
            if (!_addedTagsDictionary.ContainsKey(tag.Key))
            {
                _addedTagsDictionary.Add(tag.Key, 0);
            }

            _addedTagsDictionary[tag.Key] += tag.Value;
        }
    }
}
