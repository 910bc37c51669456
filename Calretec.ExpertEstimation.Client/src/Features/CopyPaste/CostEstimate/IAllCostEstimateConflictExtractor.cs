using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate
{
    /// <summary>
    /// Runs every cost estimate conflict extractor over one pasted cost estimate.
    /// </summary>
    public interface IAllCostEstimateConflictExtractor
    {
        CostEstimateConflictResolutionDecisions GetAllConflicts(CostEstimateClipboardModel model, ResolutionScope resolutionScope);
    }
}
