/*
 * Contract that resolves conflicts for a clipboard model of cost schedule items, returning cost
 * schedule conflict results.
 */
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CostSchedule
{
    public interface IAllCostScheduleConflictResolutionProcessor
    {
        CostScheduleConflictResults ResolveAnyConflicts(ICostScheduleClipboardModel<CostScheduleItemClipboardModel> dto);
    }
}
