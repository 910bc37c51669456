/*
 * Ordered contract for one extractor that fills a shared ResourceConflictResolutionDecisions
 * object. It also exposes same-project applicability.
 */
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource
{
    public interface IResourceConflictExtractor : IHaveAProcessOrder, IAmApplicableToSameProjectPastes
    {
        void ProcessConflicts(ResourceScheduleClipboardModel models, ResourceConflictResolutionDecisions result);
    }
}
