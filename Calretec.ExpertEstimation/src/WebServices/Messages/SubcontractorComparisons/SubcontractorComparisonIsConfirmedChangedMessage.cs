using Calretec.ExpertEstimation.WebServices.Messages;
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons
{
    /// <summary>
    /// Message to trigger when the computed <c>IsConfirmed</c> value of a <c>SubcontractorComparison</c> has changed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorComparisonIsConfirmedChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Parameterless constructor for the serializers to call; the project id it passes is
        /// replaced when the base members are read back.
        /// </summary>
        private SubcontractorComparisonIsConfirmedChangedMessage() : base(Guid.Empty) { }

        public SubcontractorComparisonIsConfirmedChangedMessage(Guid projectId, Guid subcontractorComparisonId, bool isConfirmed) 
            : base(projectId)
        {
            // Identifies which comparison the client should update; the confirmed flag alone does
            // not say where it belongs.
            SubcontractorComparisonId = subcontractorComparisonId;
            IsConfirmed = isConfirmed;
        }

        /// <summary>
        /// Tag 1 is the binary field number; renumbering it breaks clients built against the
        /// current contract.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid SubcontractorComparisonId { get; private set; }

        /// <summary>
        /// Contains the updated (computed) <c>IsConfirmed</c> value for the <c>SubcontractorComparison</c>.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public bool IsConfirmed { get; private set; }
    }
}
