/*
 * Collects the tag changes of cost estimate lines into at most two client messages per handler
 * instance: one for removed tags and one for added tags. Each fact's removed and added tag strings
 * are turned into per-tag counts by the tags extractor. Those counts are summed into the
 * dictionary that was handed to the message when it was queued.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.WebServices.Messages.CostEstimate;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACostEstimateLine.ChangesTags;

public class QueueMessageToClients : EventHandlerBase, IHandle<CostEstimateTagsUpdated>
{
    private readonly ITagsExtractorDomainService _tagsExtractorDomainService;
    /// <summary>
    /// These flags ensure each kind of message is queued only once, however many facts arrive.
    /// </summary>
    private bool _addedTagsMessageQueued;
    private bool _removedTagsMessageQueued;
    /// <summary>
    /// The dictionaries map each tag to the total count summed over all facts.
    /// </summary>
    private readonly Dictionary<string, int> _addedTagsDictionary = new();
    private readonly Dictionary<string, int> _removedTagsDictionary = new();

    public QueueMessageToClients(IUnitOfWork unitOfWork, ITagsExtractorDomainService tagsExtractorDomainService) : base(unitOfWork)
    {
        _tagsExtractorDomainService = tagsExtractorDomainService;
    }

    public void Handle(CostEstimateTagsUpdated fact)
    {
        // Removed tags are handled before added tags. Each side has its own flag and dictionary.
        QueueTagsRemovedMessage(fact);
        QueueTagsAddedMessage(fact);
    }

    private void QueueTagsRemovedMessage(CostEstimateTagsUpdated fact)
    {
        // A null, empty or whitespace removed-tags string returns before queuing. A removed-tags
        // message exists only once some fact has a non-blank value.
        if (string.IsNullOrWhiteSpace(fact.TagsRemoved))
        {
            return;
        }

        if (!_removedTagsMessageQueued)
        {
            UnitOfWork.QueueMessage(new CostEstimateLineTagsRemovedMessage(fact.ProjectId)
                                    {
                                        Tags = _removedTagsDictionary
                                    });

            _removedTagsMessageQueued = true;
        }

        // The single string is wrapped in a one-element collection for the extractor.
        foreach (var tag in _tagsExtractorDomainService.GetTags([fact.TagsRemoved]))
        {
            if (!_removedTagsDictionary.ContainsKey(tag.Key))
            {
                _removedTagsDictionary.Add(tag.Key, 0);
            }

            // Counts add up across facts. If one fact yields a=2 and a later one yields a=1, then
            // a ends at 3.
            _removedTagsDictionary[tag.Key] += tag.Value;
        }
    }

    private void QueueTagsAddedMessage(CostEstimateTagsUpdated fact)
    {
        // A blank added-tags string is skipped in the same way, with no message and no count.
        if (string.IsNullOrWhiteSpace(fact.TagsAdded))
        {
            return;
        }

        if (!_addedTagsMessageQueued)
        {
            UnitOfWork.QueueMessage(new CostEstimateLineTagsAddedMessage(fact.ProjectId)
                                    {
                                        Tags = _addedTagsDictionary
                                    });

            _addedTagsMessageQueued = true;
        }

        foreach (var tag in _tagsExtractorDomainService.GetTags([fact.TagsAdded]))
        {
            if (!_addedTagsDictionary.ContainsKey(tag.Key))
            {
                _addedTagsDictionary.Add(tag.Key, 0);
            }

            // A missing key is first set to 0, so the += never throws on a new tag.
            _addedTagsDictionary[tag.Key] += tag.Value;
        }
    }
}
