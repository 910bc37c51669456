/*
 * Reports a project's new last-modified time, and is marked for both DataContractSerializer and
 * protobuf-net.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectLastModifiedChanged : ProjectScopedMessage
    {
        public ProjectLastModifiedChanged() : base(Guid.Empty) { }

        /// <summary>
        /// The DateTimeOffset is stored with its offset as passed; the parameterless constructor
        /// leaves LastModified at its default.
        /// </summary>
        public ProjectLastModifiedChanged(Guid projectId, DateTimeOffset lastModified) : base(projectId)
        {
            this.LastModified = lastModified;
        }

        [DataMember]
        [ProtoMember(1)]
        public DateTimeOffset LastModified { get; set; }
    }
}
