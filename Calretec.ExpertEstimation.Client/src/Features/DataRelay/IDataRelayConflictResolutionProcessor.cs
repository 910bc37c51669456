/*
 * Takes a Data Relay cost schedule clipboard model and returns cost schedule conflict results for
 * it in one call.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;

namespace Calretec.ExpertEstimation.Client.Features.DataRelay
{
    public interface IDataRelayConflictResolutionProcessor
    {
        CostScheduleConflictResults ResolveAnyConflicts(DataRelayCostScheduleClipboardModel dto);
    }
}
