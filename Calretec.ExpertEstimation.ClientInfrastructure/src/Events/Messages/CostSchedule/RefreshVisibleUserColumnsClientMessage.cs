/*
 * Scoped message describing a change to the visible user columns as three arrays of added, removed
 * and updated columns. The lockScope argument is forwarded to the scoped base class, and each
 * array is stored as given, with no copy and no null check.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule
{
    public class RefreshVisibleUserColumnsClientMessage : ScopedClientMessageBase
    {
        public UserColumnModel[] Added { get; }

        public UserColumnModel[] Removed { get; }

        public UserColumnModel[] Updated { get; }

        public RefreshVisibleUserColumnsClientMessage(Guid lockScope, UserColumnModel[] added, UserColumnModel[] removed, UserColumnModel[] updated)
            : base(lockScope)
        {
            Added = added;
            Removed = removed;
            Updated = updated;
        }
    }
}
