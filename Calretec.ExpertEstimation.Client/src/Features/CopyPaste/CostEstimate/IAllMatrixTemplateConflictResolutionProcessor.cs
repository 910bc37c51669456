/*
 * Contract that resolves conflicts when a cost estimate is pasted onto an array of cost estimate
 * template view models, returning cost estimate conflict results.
 */
using Calretec.ExpertEstimation.Client.ViewModels.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate
{
    public interface IAllMatrixTemplateConflictResolutionProcessor
    {
        CostEstimateConflictResults ResolveAnyConflicts(
            CostEstimateClipboardModel model,
            CostEstimateTemplateViewModel[] targets);
    }
}
