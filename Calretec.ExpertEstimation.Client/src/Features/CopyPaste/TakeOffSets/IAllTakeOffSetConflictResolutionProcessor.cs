/*
 * Resolves conflicts across a whole batch of take-off set clipboard models and returns a single
 * combined take-off set results object.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.TakeOffSets
{
    public interface IAllTakeOffSetConflictResolutionProcessor
    {
        TakeoffSetConflictResults ResolveAnyConflicts(IEnumerable<TakeOffSetClipboardModel> clipboardModels);
    }
}
