using Calretec.ExpertEstimation.WebServices.Messages;
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons
{
    /// <summary>
    /// Message to trigger when the <c>SelectedSubcontractorId</c> value of a <c>SubcontractorComparisonDto</c> has changed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorComparisonSelectedSubcontractorIdChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Serializer-only constructor; the base project id is filled from the stream.
        /// </summary>
        private SubcontractorComparisonSelectedSubcontractorIdChangedMessage() : base(Guid.Empty) { }

        public SubcontractorComparisonSelectedSubcontractorIdChangedMessage(Guid projectId, Guid subcontractorComparisonId, Guid selectedSubcontractorId) : base(projectId)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            // Guid.Empty is passed through as is; the shown code gives it no special meaning.
            SelectedSubcontractorId = selectedSubcontractorId;
        }

        /// <summary>
        /// Contains the Id of the <c>SubcontractorComparisonDto</c> for which the <c>SelectedSubcontractorId</c> has changed.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid SubcontractorComparisonId { get; private set; }

        /// <summary>
        /// Contains the updated <c>SelectedSubcontractorId</c> value for the <c>SubcontractorComparisonDto</c>.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public Guid SelectedSubcontractorId { get; private set; }
    }
}
