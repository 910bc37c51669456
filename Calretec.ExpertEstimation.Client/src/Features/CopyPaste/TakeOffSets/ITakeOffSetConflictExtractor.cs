/*
 * Gathers the conflicts found in a sequence of take-off set clipboard models into one take-off set
 * decisions object.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.TakeOffSets
{
    public interface ITakeOffSetConflictExtractor
    {
        TakeOffSetsConflictResolutionDecisions GetAllConflicts(IEnumerable<TakeOffSetClipboardModel> models);
    }
}
