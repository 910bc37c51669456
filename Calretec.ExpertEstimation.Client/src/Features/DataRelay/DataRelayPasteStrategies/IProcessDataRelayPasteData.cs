/*
 * One ordered step of a Data Relay paste, with its position given through IHaveAProcessOrder. It
 * fills the cost schedule results object it is given instead of returning one.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;

namespace Calretec.ExpertEstimation.Client.Features.DataRelay.DataRelayPasteStrategies
{
    public interface IProcessDataRelayPasteData : IHaveAProcessOrder
    {
        void Process(CostScheduleConflictResults results, DataRelayCostScheduleClipboardModel clipboardModel, DataRelayConflictResolutionDecisions decisions);
    }
}
