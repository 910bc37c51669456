/*
 * Reports that automatic proportioning was switched on or off for one subcontractor within one
 * subcontractor comparison of a project. The two ids locate the subcontractor, and the flag gives
 * its new state.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons
{
    [ProtoContract]
    [DataContract]
    public sealed class SubcontractorAutomaticProportioningChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Private parameterless constructor for serializers; other code must supply all three
        /// values.
        /// </summary>
        private SubcontractorAutomaticProportioningChangedMessage() : base(Guid.Empty)
        {
            ;
        }

        public SubcontractorAutomaticProportioningChangedMessage(Guid projectId, Guid subcontractorComparisonId, Guid subcontractorId, bool isAutomaticallyPropotioned) : base(projectId)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            SubcontractorId = subcontractorId;
            IsAutomaticallyPropotioned = isAutomaticallyPropotioned;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid SubcontractorComparisonId { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid SubcontractorId { get; private set; }

        /// <summary>
        /// Unlike the two ids, the flag has a public setter and can be changed after construction.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public bool IsAutomaticallyPropotioned { get; set; }
    }
}
