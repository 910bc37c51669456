/*
 * An ordered conflict extractor for Data Relay clipboard models. It adds its findings to the
 * decisions object it receives rather than returning them.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;

namespace Calretec.ExpertEstimation.Client.Features.DataRelay
{
    public interface IDataRelayConflictExtractor : IHaveAProcessOrder
    {
        void PopulateResolutionDecision(DataRelayCostScheduleClipboardModel clipboardModel, DataRelayConflictResolutionDecisions result);
    }
}
