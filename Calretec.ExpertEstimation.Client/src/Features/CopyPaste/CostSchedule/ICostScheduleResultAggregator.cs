/*
 * Contract that combines a cost schedule clipboard model and its resolution decisions into cost
 * schedule conflict results.
 */
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CostSchedule
{
    public interface ICostScheduleResultAggregator
    {
        CostScheduleConflictResults Process(
            ICostScheduleClipboardModel<CostScheduleItemClipboardModel> dto,
            CostScheduleConflictResolutionDecisions decisions);
    }
}
