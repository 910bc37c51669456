/*
 * Builds the full set of Data Relay conflict decisions for a cost schedule clipboard model,
 * starting from the default decisions supplied by the copy-paste decisions mapper.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;

namespace Calretec.ExpertEstimation.Client.Features.DataRelay
{
    public interface IAllDataRelayConflictExtractor
    {
        DataRelayConflictResolutionDecisions GetAllConflicts(CopyPaste.ConflictResolutionDecisionsMapper.DefaultConflictResolutionDecisions defaultDecisions, DataRelayCostScheduleClipboardModel clipboardModel);
    }
}
