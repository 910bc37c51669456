/*
 * Ordered strategy contract that acts on resource conflict results using the clipboard model and
 * the decisions, returning nothing.
 */
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource
{
    public interface IProcessResourcePasteData : IHaveAProcessOrder
    {
        void Process(ResourceConflictResults results,
            ResourceScheduleClipboardModel model,
            ConflictResolutionDecisions decisions);
    }
}
