using Calretec.ExpertEstimation.WebServices.Messages;
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons
{
    /// <summary>
    /// Message to trigger when the <c>Name</c> value of a <c>SubcontractorComparisonDto</c> has changed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorComparisonNameChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Serializer-only constructor; the base project id is filled from the stream.
        /// </summary>
        private SubcontractorComparisonNameChangedMessage() : base(Guid.Empty) { }

        public SubcontractorComparisonNameChangedMessage(Guid projectId, Guid subcontractorComparisonId, string name) : base(projectId)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            // Name is stored as given, so null passes through unchecked.
            Name = name;
        }

        /// <summary>
        /// Tags 1 and 2 are the binary contract; keep them stable.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid SubcontractorComparisonId { get; private set; }

        /// <summary>
        /// Contains the updated <c>Name</c> value for the <c>SubcontractorComparisonDto</c>.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public string Name { get; private set; }
    }
}
