/*
 * Strategy contract ordered through IHaveAProcessOrder. It acts on existing conflict results
 * together with the clipboard model, the decisions and a nullable matrix id, and returns nothing.
 */
using System;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate
{
    public interface IProcessCostEstimatePasteData : IHaveAProcessOrder
    {
        void Process(CostEstimateConflictResults results,
            CostEstimateClipboardModel model,
            CostEstimateConflictResolutionDecisions decisions,
            Guid? matrixId);
    }
}
