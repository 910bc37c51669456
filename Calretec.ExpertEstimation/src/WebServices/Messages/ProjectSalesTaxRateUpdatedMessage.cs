/*
 * Announces a project's new sales tax rate as a decimal, and is marked for both
 * DataContractSerializer and protobuf-net.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectSalesTaxRateUpdatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Passes Guid.Empty as the project id; the rate reads zero until a serializer sets it
        /// through the private setter.
        /// </summary>
        public ProjectSalesTaxRateUpdatedMessage() : base(Guid.Empty) { }

        public ProjectSalesTaxRateUpdatedMessage(Guid projectId, decimal newSalesTaxRate) : base(projectId)
        {
            this.NewSalesTaxRate = newSalesTaxRate;
        }

        /// <summary>
        /// Decimal keeps the rate calvetro over both serializers.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public decimal NewSalesTaxRate { get; private set; }
    }
}
