/*
 * Ordered strategy contract that acts on cost schedule conflict results using the clipboard model
 * and the decisions, returning nothing.
 */
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CostSchedule
{
    public interface IProcessCostSchedulePasteData : IHaveAProcessOrder
    {
        void Process(CostScheduleConflictResults results,
            ICostScheduleClipboardModel<CostScheduleItemClipboardModel> dto,
            CostScheduleConflictResolutionDecisions decisions);
    }
}
