/*
 * Contract for one extractor that fills a shared cost estimate decisions object from the clipboard
 * model. It also exposes a process order and same-project applicability.
 */
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate
{
    public interface ICostEstimateConflictExtractor : IHaveAProcessOrder, IAmApplicableToSameProjectPastes
    {
        void PopulateResolutionDecision(
            CostEstimateClipboardModel model,
            CostEstimateConflictResolutionDecisions result);
    }
}
