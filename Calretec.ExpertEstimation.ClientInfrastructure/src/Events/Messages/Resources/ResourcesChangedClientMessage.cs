/*
 * Client message summarising a resource change as three id sets, removed, updated and created,
 * plus the lock scope of the change's source, which is null when none is given.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class ResourcesChangedClientMessage : ClientMessageBase
    {
        /// <summary>
        /// Parameters run removed, updated, created, and all three have the same type, so
        /// positional callers must keep that order; swapped sets still compile.
        /// </summary>
        public ResourcesChangedClientMessage(ISet<Guid> removedIds, ISet<Guid> updatedIds, ISet<Guid> createdIds, Guid? sourceLockScope)
        {
            RemovedResourceIds = removedIds;
            UpdatedResourceIds = updatedIds;
            CreatedResourceIds = createdIds;
            SourceLockScope = sourceLockScope;
        }

        public ISet<Guid> RemovedResourceIds { get; set; }

        public ISet<Guid> UpdatedResourceIds { get; set; }

        public ISet<Guid> CreatedResourceIds { get; set; }

        public Guid? SourceLockScope { get; }
    }
}
