/*
 * Announces a project's new sales tax name as a string, and is marked for both
 * DataContractSerializer and protobuf-net.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectSalesTaxNameUpdatedMessage : ProjectScopedMessage
    {
        public ProjectSalesTaxNameUpdatedMessage() : base(Guid.Empty) { }

        public ProjectSalesTaxNameUpdatedMessage(Guid projectId, string newSalesTaxName) : base(projectId)
        {
            this.NewSalesTaxName = newSalesTaxName;
        }

        /// <summary>
        /// The setter is private, so only the two-argument constructor or a serializer assigns it;
        /// null passes through unchecked.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public string NewSalesTaxName { get; private set; }
    }
}
