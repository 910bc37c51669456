/*
 * Combines a pasted resource schedule clipboard model with the conflict decisions made for it into
 * resource conflict results.
 */
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource
{
    public interface IResourceResultAggregator
    {
        ResourceConflictResults Process(ResourceScheduleClipboardModel model, ConflictResolutionDecisions decisions);
    }
}
