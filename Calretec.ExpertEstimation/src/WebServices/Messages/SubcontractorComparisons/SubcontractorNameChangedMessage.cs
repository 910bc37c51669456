using Calretec.ExpertEstimation.WebServices.Messages;
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons
{
    /// <summary>
    /// Message to trigger when the <c>Name</c> value of a <c>SubcontractorDto</c> has changed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorNameChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Serializer-only constructor; the base project id is filled from the stream.
        /// </summary>
        private SubcontractorNameChangedMessage() : base(Guid.Empty) { }
        public SubcontractorNameChangedMessage(Guid projectId, Guid subcontractorComparisonId, Guid subcontractorId, string name)
            : base(projectId)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            SubcontractorId = subcontractorId;
            // The name is stored as given; null is not rejected.
            Name = name;
        }

        /// <summary>
        /// Tags 1 to 3 are the binary contract; keep them stable.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid SubcontractorComparisonId { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid SubcontractorId { get; set; }

        /// <summary>
        /// Contains the updated <c>Name</c> value of the <c>SubcontractorDto</c>.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public string Name { get; private set; }
    }
}
