/*
 * Contract that derives cost schedule conflict resolution decisions from a clipboard model of cost
 * schedule items.
 */
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CostSchedule
{
    public interface IAllCostScheduleConflictExtractor
    {
        CostScheduleConflictResolutionDecisions GetAllConflicts(ICostScheduleClipboardModel<CostScheduleItemClipboardModel> dto);
    }
}
