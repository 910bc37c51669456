using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.ConflictResolutionDecisionsMapper;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Shell.Contracts;
using Calretec.ExpertEstimation.WebServices.Project;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource
{
  /// <summary>
  /// The conflict extractor. This is a top level object that calls several other conflict extractors to get all conflicts.
  /// </summary>
  public class ResourceConflictExtractor : IAllResourceConflictsExtractor
  {
    private readonly ICurrentProject _currentProject;
    private readonly IEnumerable<IResourceConflictExtractor> _conflictExtractors;
    private readonly IConflictResolutionDefaultDecisionsResolutionService
      _conflictResolutionDefaultDecisionsResolutionService;

    /// <summary> Initializes a new instance of the <see cref="ResourceConflictExtractor" /> class. </summary>
    public ResourceConflictExtractor(
      ICurrentProject currentProject,
      IEnumerable<IResourceConflictExtractor> conflictExtractors,
      IConflictResolutionDefaultDecisionsResolutionService conflictResolutionDefaultDecisionsResolutionService)
    {
      _currentProject = currentProject;
      _conflictExtractors = conflictExtractors;
      _conflictResolutionDefaultDecisionsResolutionService = conflictResolutionDefaultDecisionsResolutionService;
    }

    /// <summary>
    /// Gets all conflicts.
    /// </summary>
    /// <param name="models"> The model being pasted. </param>
    public ConflictResolutionDecisions GetAllConflicts(ResourceScheduleClipboardModel models, ResolutionScope resolutionScope)
    {
      // Defaults are read on every call, so each paste starts from the current default decisions.
      var defaultConflictDecisionsRecord = _conflictResolutionDefaultDecisionsResolutionService.GetDefaultDecisions();

      var result = new ResourceConflictResolutionDecisions(defaultConflictDecisionsRecord, resolutionScope);

      // Projects are compared by id only; a paste into the same project runs only the extractors
      // flagged ApplicableToSameProjectPastes.
      var isSameProject = models.ProjectId == _currentProject.Id;
      // All extractors fill the same result object in ascending ProcessOrder, so the order decides
      // which extractor writes first.
      _conflictExtractors.OrderBy(i => i.ProcessOrder)
        .ForEach(i =>
        {
          if (!isSameProject || i.ApplicableToSameProjectPastes)
          {
            i.ProcessConflicts(models, result);
          }
        });

      return result;
    }
  }
}
