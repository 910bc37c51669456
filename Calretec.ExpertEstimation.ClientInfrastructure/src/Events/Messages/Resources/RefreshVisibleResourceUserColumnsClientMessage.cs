/*
 * Scoped client message describing a user column change as three arrays of added, removed and
 * updated UserColumnModel entries. The arrays are stored as passed, without copying, behind
 * get-only properties, and the lock scope goes to ScopedClientMessageBase.
 */
using System;

using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class RefreshVisibleResourceUserColumnsClientMessage : ScopedClientMessageBase
    {
        public UserColumnModel[] Added { get; }

        public UserColumnModel[] Removed { get; }

        public UserColumnModel[] Updated { get; }

        public RefreshVisibleResourceUserColumnsClientMessage(Guid lockScope, UserColumnModel[] added, UserColumnModel[] removed, UserColumnModel[] updated) : base(lockScope)
        {
            Added = added;
            Removed = removed;
            Updated = updated;
        }
    }
}
