/*
 * Contract that finds conflicts in a resource schedule clipboard model under a required resolution
 * scope, returning ConflictResolutionDecisions.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource
{
    public interface IAllResourceConflictsExtractor
    {
        ConflictResolutionDecisions GetAllConflicts(ResourceScheduleClipboardModel models,
            ResolutionScope resolutionScope);
    }
}
