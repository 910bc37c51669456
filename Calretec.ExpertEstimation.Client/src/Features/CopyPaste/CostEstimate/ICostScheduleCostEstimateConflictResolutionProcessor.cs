/*
 * Contract that resolves conflicts when a cost estimate is pasted onto an array of cost schedule
 * item data models, returning cost estimate conflict results.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate
{
    public interface ICostScheduleCostEstimateConflictResolutionProcessor
    {
        CostEstimateConflictResults ResolveAnyConflicts(CostEstimateClipboardModel model,
            ICostScheduleItemDataModel[] targets);
    }
}
