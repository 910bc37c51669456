/*
 * Describes a batch change to a project's currencies as three separate lists of added, updated and
 * removed entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Projects;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectCurrenciesUpdatedMessage : ProjectScopedMessage
    {
        public ProjectCurrenciesUpdatedMessage() : base(Guid.Empty) { }

        /// <summary>
        /// Each array is copied into a new list by ToList, so later edits to the caller's arrays do
        /// not reach the message; a null array throws ArgumentNullException.
        /// </summary>
        public ProjectCurrenciesUpdatedMessage(Guid projectId, ProjectCurrencyDto[] added, ProjectCurrencyDto[] updated, ProjectCurrencyDto[] removed) : base(projectId)
        {
            this.Added = added.ToList();
            this.Updated = updated.ToList();
            this.Removed = removed.ToList();
        }

        /// <summary>
        /// Tags 1 to 3 fix the wire identity of the three lists; OverwriteList stops protobuf-net
        /// from appending decoded items to the initializer's empty list.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<ProjectCurrencyDto> Added { get; private set; } = new List<ProjectCurrencyDto>();

        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public List<ProjectCurrencyDto> Updated { get; private set; } = new List<ProjectCurrencyDto>();

        [DataMember]
        [ProtoMember(3, OverwriteList = true)]
        public List<ProjectCurrencyDto> Removed { get; private set; } = new List<ProjectCurrencyDto>();
    }
}
