/*
 * Contract that resolves conflicts for a resource schedule clipboard model and returns resource
 * conflict results. The scope defaults to ResourceScheduleOnly when a caller omits it.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource
{
    public interface IAllResourceConflictResolutionProcessor
    {
        ResourceConflictResults ResolveAnyConflicts(
            ResourceScheduleClipboardModel model,
            ResolutionScope resolutionScope = ResolutionScope.ResourceScheduleOnly);
    }
}
