/*
 * Carries a server timestamp with no project scope; the implicit constructor leaves ServerTimeUtc
 * at its default until it is set.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;


namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class PingMessage : Message
    {
        [ProtoMember(1)]
        [DataMember]
        public DateTimeOffset ServerTimeUtc { get; set; }
    }
}
