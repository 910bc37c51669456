/*
 * Carries a subcontractor comparison's new description for one project, keyed by the comparison
 * id.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons
{
    [ProtoContract]
    [DataContract]
    public sealed class SubcontractorComparisonDescriptionChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// This parameterless constructor is public, unlike those of the other subcontractor
        /// messages, so any code may create an empty instance.
        /// </summary>
        public SubcontractorComparisonDescriptionChangedMessage() : base(Guid.Empty)
        {
            ;
        }

        public SubcontractorComparisonDescriptionChangedMessage(Guid projectId, Guid subcontractorComparisonId, string description) : base(projectId)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            Description = description;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid SubcontractorComparisonId { get; private set; }

        /// <summary>
        /// The text is stored as passed; null or empty values are not checked.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public string Description { get; private set; }
    }
}
