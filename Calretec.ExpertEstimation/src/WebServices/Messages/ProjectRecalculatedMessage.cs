/*
 * Signals that a project was recalculated and can carry the new total.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectRecalculatedMessage : ProjectScopedMessage
    {
        public ProjectRecalculatedMessage() : base(Guid.Empty) { }

        public ProjectRecalculatedMessage(Guid projectId) : base(projectId) { }

        /// <summary>
        /// This is nullable and set by neither constructor, so a message can go out without a
        /// total.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public decimal? ProjectTotal { get; set; }
    }
}
