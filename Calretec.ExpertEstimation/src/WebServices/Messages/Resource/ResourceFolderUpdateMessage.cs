/*
 * Project-scoped message describing folder changes as three FolderDto sets, for created, updated
 * and removed folders, plus an optional lock scope Guid. The full constructor sets all four at
 * once, while the projectId-only constructor leaves the sets empty for the caller to fill.
 */
using Calretec.ExpertEstimation.Dtos.Resources;

using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoContract]
    public sealed class ResourceFolderUpdateMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Being a HashSet, each set drops any FolderDto that compares equal to one already in it.
        /// </summary>
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public HashSet<FolderDto> Created { get; set; } = new HashSet<FolderDto>();

        [DataMember, ProtoMember(2, OverwriteList = true)]
        public HashSet<FolderDto> Updated { get; set; } = new HashSet<FolderDto>();

        [DataMember, ProtoMember(3, OverwriteList = true)]
        public HashSet<FolderDto> Removed { get; set; } = new HashSet<FolderDto>();

        /// <summary>
        /// Nullable; it stays null unless a creating lock scope is passed in.
        /// </summary>
        [DataMember, ProtoMember(4)]
        public Guid? CreatingLockScope { get; set; }

        public ResourceFolderUpdateMessage()
            : base(Guid.Empty)
        { }

        public ResourceFolderUpdateMessage(
            Guid projectId,
            HashSet<FolderDto> created,
            HashSet<FolderDto> updated,
            HashSet<FolderDto> removed,
            Guid? creatingLockScope = null)
            : base(projectId)
        {
            Created = created;
            Updated = updated;
            Removed = removed;
            CreatingLockScope = creatingLockScope;
        }

        public ResourceFolderUpdateMessage(Guid projectId) : base(projectId)
        {
        }
    }
}
