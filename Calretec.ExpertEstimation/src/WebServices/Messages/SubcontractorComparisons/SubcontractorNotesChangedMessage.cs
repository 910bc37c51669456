using Calretec.ExpertEstimation.WebServices.Messages;
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons
{
    /// <summary>
    /// Message to trigger when the <c>Notes</c> value of a <c>SubcontractorDto</c> has changed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorNotesChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Serializer-only constructor; the base project id is filled from the stream.
        /// </summary>
        private SubcontractorNotesChangedMessage() : base(Guid.Empty) { }

        public SubcontractorNotesChangedMessage(Guid projectId, Guid subcontractorComparisonId, Guid subcontractorId, string notes)
            : base(projectId)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            SubcontractorId = subcontractorId;
            // Notes are stored as given; null is not rejected.
            Notes = notes;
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
        /// Contains the updated <c>Notes</c> value of the <c>SubcontractorDto</c>.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public string Notes { get; private set; }
    }
}
