/*
 * Contract that resolves conflicts when a cost estimate is pasted onto resources. Each target
 * resource is paired with its own calculation mode, and the call yields cost estimate conflict
 * results.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate
{
    public interface IAllGroupResourceConflictResolutionProcessor
    {
        CostEstimateConflictResults ResolveAnyConflicts(
            CostEstimateClipboardModel model,
            Dictionary<ResourceModel, CostEstimateCalculationMode> targets);
    }
}
