/*
 * Reports a new IsExcluded flag for one subcontractor inside a comparison, addressed by project,
 * comparison and subcontractor ids.
 */
using Calretec.ExpertEstimation.WebServices.Messages;
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons
{
    /// <summary>
    /// Message to trigger when the <c>IsExcluded</c> value of a <c>SubcontractorDto</c> has changed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorIsExcludedChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Private, so outside code must supply all ids; it passes an empty project id to the base.
        /// </summary>
        private SubcontractorIsExcludedChangedMessage() : base(Guid.Empty) { }
        /// <summary>
        /// Arguments follow the same order as the protobuf tags: comparison id, subcontractor id,
        /// then the flag.
        /// </summary>
        public SubcontractorIsExcludedChangedMessage(Guid projectId, Guid subcontractorComparisonId, Guid subcontractorId, bool isExcluded)
            : base(projectId)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            SubcontractorId = subcontractorId;
            // IsExcluded is sent as tag 3; a missing value is read back as false.
            IsExcluded = isExcluded;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid SubcontractorComparisonId { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid SubcontractorId { get; private set; }

        /// <summary>
        /// Contains the updated <c>IsExcluded</c> value of the <c>SubcontractorDto</c>.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public bool IsExcluded { get; private set; }
    }
}
