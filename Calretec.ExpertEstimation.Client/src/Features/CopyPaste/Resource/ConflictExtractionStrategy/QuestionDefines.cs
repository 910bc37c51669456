/*
 * Prepares default decisions for the question defines of pasted group resources. For each group
 * resource it maps every one of the resource's question defines to UseDefault and stores the map
 * under the resource name. The map goes on the resource's DependencyTree entry when ResourceData
 * flagged a conflict, and on the result's ResourceQuestionDefines otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource.ConflictExtractionStrategy;

public class QuestionDefines : IResourceConflictExtractor, IHaveAProcessOrder, IAmApplicableToSameProjectPastes
{
    public int ProcessOrder
    {
        // Order 5 is the highest of the three extractors here, and ResourceData's 0 is the lowest.
        get { return 5; }
    }

    public virtual bool ApplicableToSameProjectPastes
    {
        get { return true; }
    }

    public void ProcessConflicts(ResourceScheduleClipboardModel models, ResourceConflictResolutionDecisions result)
    {
        if (models is null) throw new ArgumentNullException(nameof(models));
        if (result is null) throw new ArgumentNullException(nameof(result));
        Process(models.ResourceScheduleDetails, result);
    }

    protected void Process(ResourceScheduleDetailsClipboardModel clipboardModel, ConflictResolutionDecisions result)
    {
        // Only resources with IsGroupResource set are handled; all others get no question-define
        // entry at all.
        clipboardModel.Resources.Where(r => r.IsGroupResource)
                     .ForEach(resource =>
                              {
                                  if (result.DependencyTree.TryGetValue(resource, out var resourceDecision))
                                  {
                                      GenerateDecisionPlaceHolder(resourceDecision.ResourceQuestionDefines, resource);
                                  }
                                  else
                                  {
                                      GenerateDecisionPlaceHolder(result.ResourceQuestionDefines, resource);
                                  }
                              });
    }

    private static void GenerateDecisionPlaceHolder(Dictionary<string, Dictionary<QuestionDefineClipboardModel, QuestionDefineResolutionDecision>> decisionEntry, ResourceClipboardModel resource)
    {
        // A resource whose question-define list is null or empty returns early and leaves no
        // entry, rather than an empty map.
        if (resource.CostEstimate.QuestionDefines.NullOrNone())
        {
            return;
        }

        var decisions = new Dictionary<QuestionDefineClipboardModel, QuestionDefineResolutionDecision>();

        resource.CostEstimate.QuestionDefines
                .ForEach(qd => decisions[qd] = QuestionDefineResolutionDecision.UseDefault);

        // The map is keyed by resource name, so a later resource with the same name replaces the
        // earlier map.
        decisionEntry[resource.Name] = decisions;
    }
}
