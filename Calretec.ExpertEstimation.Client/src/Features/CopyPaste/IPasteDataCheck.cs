using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Checks clipboard data before a paste: true (after telling the user why) when it can't be
    /// pasted.
    /// </summary>
    public interface IPasteDataCheck
    {
        bool HasInvalidData(CostEstimateClipboardModel clipboardModel);

        bool HasInvalidData<T>(CostScheduleClipboardModel<T> clipboardModel) where T : CostScheduleItemClipboardModel;
    }
}
