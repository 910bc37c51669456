/*
 * Contract for one extractor that adds to a shared cost schedule decisions object. It exposes a
 * process order and same-project applicability.
 */
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CostSchedule
{
    public interface ICostScheduleConflictExtractor : IHaveAProcessOrder, IAmApplicableToSameProjectPastes
    {
        void PopulateResolutionDecision(
            ICostScheduleClipboardModel<CostScheduleItemClipboardModel> dto,
            CostScheduleConflictResolutionDecisions result);
    }
}
