/*
 * Editing behavior without record locks: beginning and releasing only add ids to or remove them
 * from the local edit set, and an id counts as locked exactly when it is in that set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.Behaviors
{
    public class NoLockingDataBehavior : BaseDataBehavior
    {
        public NoLockingDataBehavior(IDataBehaviorConsumer consumer) : base(consumer)
        {
        }

        public override bool TryBeginEditing(IReadOnlyCollection<Guid> ids, bool forceRefresh = false)
        {
            // Editing is refused while a refresh is running.
            if (Updating)
                return false;

            CurrentIdsInEdit.AddRange(ids);
            IsCurrentlyEditing = true;
            return true;
        }

        public override void TryReleaseLocks(IReadOnlyCollection<Guid> ids, bool forceRefresh = false)
        {
            if (Updating)
                return;

            CurrentIdsInEdit.RemoveRange(ids);
            // Editing stays on while any id remains; for example, releasing one of two ids leaves
            // it true.
            IsCurrentlyEditing = CurrentEditingIds.Any();
        }

        public override bool HasLock(Guid recordId)
        {
            return CurrentEditingIds.Contains(recordId);
        }
    }
}
