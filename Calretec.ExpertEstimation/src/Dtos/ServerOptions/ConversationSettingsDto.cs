/*
 * Bundles the chat and offline-messaging switches with the mail server settings into one
 * serializable settings object. The fields are the mail host, port, TLS handling, credentials and
 * sender address.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ServerOptions
{
    [ProtoContract]
    [DataContract]
    public class ConversationSettingsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public bool ChatEnabled { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public bool OfflineMessagingEnabled { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string MailHost { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public int MailPort { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public bool IgnoreTLS { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public string MailUsername { get; set; }

        /// <summary>
        /// The password travels as bytes and starts as an empty array; OverwriteList makes
        /// protobuf-net replace the existing value when deserializing instead of appending to it.
        /// </summary>
        [ProtoMember(7, OverwriteList = true)]
        [DataMember]
        public byte[] MailPassword { get; set; } = Array.Empty<byte>();

        [ProtoMember(8)]
        [DataMember]
        public string MailFromAddress { get; set; }
    }
}
