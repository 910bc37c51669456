/*
 * Turns a Data Relay cost schedule clipboard model and its conflict decisions into cost schedule
 * conflict results, the same result type that the paste steps fill.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;

namespace Calretec.ExpertEstimation.Client.Features.DataRelay
{
    public interface IDataRelayCostScheduleConflictResultAggregator
    {
        CostScheduleConflictResults Process(DataRelayCostScheduleClipboardModel clipboardModel, DataRelayConflictResolutionDecisions decisions);
    }
}
