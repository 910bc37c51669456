using System.Collections.Generic;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Asks the user, one clash at a time, how pasted take-off sets that clash with the project's
    /// are pasted.
    /// </summary>
    public interface ITakeOffSetConflictResolutionProcessor
    {
        /// <summary>
        /// Null, with null resolutions, when the user cancels.
        /// </summary>
        IEnumerable<TakeOffSetPasteRequest> ResolveAnyConflicts(ICollection<TakeOffSetClipboardModel> itemsToPaste, out TakeOffSetResolutionDto[] resolutions);
    }
}
