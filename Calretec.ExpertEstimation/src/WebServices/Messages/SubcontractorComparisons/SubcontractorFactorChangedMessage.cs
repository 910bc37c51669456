using Calretec.ExpertEstimation.WebServices.Messages;
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons
{
    /// <summary>
    /// Message to trigger when the <c>Factor</c> value of a <c>SubcontractorDto</c> has changed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorFactorChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Serializer-only constructor; the base project id is filled from the stream.
        /// </summary>
        private SubcontractorFactorChangedMessage() : base(Guid.Empty) { }

        public SubcontractorFactorChangedMessage(Guid projectId, Guid subcontractorComparisonId, Guid subcontractorId, decimal factor)
            : base(projectId)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            SubcontractorId = subcontractorId;
            // The factor is sent as a decimal, so the calvetro value reaches the client without
            // binary rounding.
            Factor = factor;
        }

        /// <summary>
        /// Tags 1 to 3 are the binary contract; keep them stable.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid SubcontractorComparisonId { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid SubcontractorId { get; private set; }

        /// <summary>
        /// Contains the updated <c>Factor</c> value of the <c>SubcontractorDto</c>.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public decimal Factor { get; private set; }
    }
}
