/*
 * Announces a project's new base currency as a string, and is marked for both
 * DataContractSerializer and protobuf-net.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectBaseCurrencyChangedMessage : ProjectScopedMessage
    {
        public ProjectBaseCurrencyChangedMessage() : base(Guid.Empty) { }

        /// <summary>
        /// The currency string is stored as given; nothing is checked here, so a null or empty
        /// value passes through.
        /// </summary>
        public ProjectBaseCurrencyChangedMessage(Guid projectId, string newBaseCurrency) : base(projectId)
        {
            this.NewBaseCurrency = newBaseCurrency;
        }

        [DataMember]
        [ProtoMember(1)]
        public string NewBaseCurrency { get; set; }
    }
}
