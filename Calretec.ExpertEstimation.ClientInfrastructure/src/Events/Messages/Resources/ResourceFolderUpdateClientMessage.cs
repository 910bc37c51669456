/*
 * Client message describing a batch of folder changes as created, updated and removed FolderDto
 * sequences, the id lists derived from them and an optional lock scope of the creator, which is
 * null when none is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Dtos.Resources;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class ResourceFolderUpdateClientMessage : ClientMessageBase
    {
        public IEnumerable<Guid> CreatedIds { get; set; }

        public IEnumerable<Guid> UpdatedIds { get; set; }

        public IEnumerable<Guid> RemovedIds { get; set; }

        public IEnumerable<FolderDto> Created { get; set; }

        public IEnumerable<FolderDto> Updated { get; set; }

        public IEnumerable<FolderDto> Removed { get; set; }

        public Guid? CreatingLockScope { get; }

        public ResourceFolderUpdateClientMessage(IEnumerable<FolderDto> created, IEnumerable<FolderDto> updated, IEnumerable<FolderDto> removed, Guid? creatingLockScope)
        {
            // Ids are copied into arrays right away, while Created, Updated and Removed keep the
            // original sequences, so a lazy query passed in runs here and may run again when read;
            // a null sequence throws here.
            CreatedIds = created.Select(i => i.Id).ToArray();
            UpdatedIds = updated.Select(i => i.Id).ToArray();
            RemovedIds = removed.Select(i => i.Id).ToArray();
            Created = created;
            Updated = updated;
            Removed = removed;
            CreatingLockScope = creatingLockScope;
        }
    }
}
