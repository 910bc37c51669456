using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Clipboard data can't be pasted when the clipboard holds none of the expected kind (no
    /// estimate, no schedule items); the user is told so.
    /// </summary>
    public class PasteDataCheck : IPasteDataCheck
    {
        private const string Title = "Paste";

        public bool HasInvalidData(CostEstimateClipboardModel clipboardModel)
        {
            return clipboardModel?.CostEstimate?.Lines == null &&
                   Refuse("The clipboard holds no cost estimate that can be pasted here.");
        }

        public bool HasInvalidData<T>(CostScheduleClipboardModel<T> clipboardModel) where T : CostScheduleItemClipboardModel
        {
            return (clipboardModel?.CostScheduleItems == null || clipboardModel.CostScheduleItems.Length == 0) &&
                   Refuse("The clipboard holds no schedule items that can be pasted here.");
        }

        private static bool Refuse(string message)
        {
            Alert.OfError(Title, message);
            return true;
        }
    }
}
