/*
 * Reports a project's total, keyed by its own ProjectId field; both members have public setters
 * and are filled after the parameterless constructor.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectTotalChangedMessage : Message
    {
        public ProjectTotalChangedMessage() { }

        [DataMember]
        [ProtoMember(1)]
        public Guid ProjectId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public decimal? ProjectTotal { get; set; }
    }
}
