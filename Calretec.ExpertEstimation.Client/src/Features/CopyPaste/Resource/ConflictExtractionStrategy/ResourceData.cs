/*
 * Decides which pasted resources clash with the target by asking the resource query service once
 * for all clipboard resources. Each resource whose name appears among the returned conflicts gets
 * a ResourceConflictDecisions entry in DependencyTree. Every other resource is recorded by name in
 * NonConflictingResources. The GlobalDefines and QuestionDefines extractors read DependencyTree to
 * decide where their own results go.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Resources.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource.ConflictExtractionStrategy;

public class ResourceData : IResourceConflictExtractor, IHaveAProcessOrder, IAmApplicableToSameProjectPastes
{
    private readonly IResourceQueryService _resourceQueryService;

    public ResourceData(IResourceQueryService resourceQueryService)
    {
        _resourceQueryService = resourceQueryService;
    }

    public int ProcessOrder
    {
        // Order 0 is the lowest of the three extractors here, below GlobalDefines (2) and
        // QuestionDefines (5).
        get { return 0; }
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
        // A single request covers every clipboard resource. The returned conflicts are indexed by
        // ResourceName, so the loop below matches resources by name rather than by object.
        var conflicts = _resourceQueryService.GetResourceConflicts(new GetResourceConflictsRequest
                                                                   {
                                                                       ResourceClipboardModels =
                                                                           clipboardModel.Resources.ToList()
                                                                   })
                                             .ResourceConflicts
                                             .ToDictionaryWithCapacity(i => i.ResourceName);

        foreach (var resource in clipboardModel.Resources)
        {
            if (conflicts.TryGetValue(resource.Name, out var conflict))
            {
                // DependencyTree is keyed by the resource object, while the non-conflicting map is
                // keyed by name. Each resource lands in exactly one of the two.
                result.DependencyTree[resource] = new ResourceConflictDecisions(conflict);
            }
            else
            {
                result.NonConflictingResources[resource.Name] = resource;
            }
        }
    }
}
