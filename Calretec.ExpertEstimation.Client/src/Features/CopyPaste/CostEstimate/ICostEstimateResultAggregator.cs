/*
 * Contract that turns a cost estimate clipboard model and its decisions into conflict results.
 * matrixId is optional and defaults to null.
 */
using System;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate
{
    public interface ICostEstimateResultAggregator
    {
        CostEstimateConflictResults Process(
            CostEstimateClipboardModel model,
            CostEstimateConflictResolutionDecisions decisions,
            Guid? matrixId = null);
    }
}
