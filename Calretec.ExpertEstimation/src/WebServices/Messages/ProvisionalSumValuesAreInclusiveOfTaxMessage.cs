/*
 * Signals a change to the ProvisionalSumValuesAreInclusiveOfTax setting for a project without
 * carrying the new value; only the project id goes to the base type.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class ProvisionalSumValuesAreInclusiveOfTaxMessage : ProjectScopedMessage
    {
        public ProvisionalSumValuesAreInclusiveOfTaxMessage() : base(Guid.Empty) { }

        public ProvisionalSumValuesAreInclusiveOfTaxMessage(Guid projectId) : base(projectId) { }

    }
}
