/*
 * Reports the new ProvisionalSumValuesAreInclusiveOfTax flag for a project, and is marked for both
 * DataContractSerializer and protobuf-net.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectProvisionalSumValuesAreInclusiveOfTaxChangedMessage : ProjectScopedMessage
    {
        public ProjectProvisionalSumValuesAreInclusiveOfTaxChangedMessage() : base(Guid.Empty) { }

        public ProjectProvisionalSumValuesAreInclusiveOfTaxChangedMessage(Guid projectId, bool provisionalSumValuesAreInclusiveOfTax) : base(projectId)
        {
            this.ProvisionalSumValuesAreInclusiveOfTax = provisionalSumValuesAreInclusiveOfTax;
        }

        /// <summary>
        /// The setter is private, so after the parameterless constructor the flag reads false
        /// unless a serializer fills it.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public bool ProvisionalSumValuesAreInclusiveOfTax { get; private set; }
    }
}
