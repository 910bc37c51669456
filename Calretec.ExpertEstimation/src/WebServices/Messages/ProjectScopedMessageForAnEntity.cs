/*
 * Serves as the abstract base for project-scoped messages that also name a single entity by
 * EntityId. Its ProtoInclude list tells protobuf-net which subtypes may appear where this base
 * type is expected, each under its own field number.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Messages.Activities;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule;
using Calretec.ExpertEstimation.WebServices.Messages.DirectCostSchedule;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using Calretec.ExpertEstimation.WebServices.Messages.SpreadGroup;


namespace Calretec.ExpertEstimation.WebServices.Messages
{
    /// <summary>
    /// Each include number must differ from EntityId's 200 and from the others, and must stay
    /// unchanged, or previously written data decodes as the wrong subtype or fails.
    /// </summary>
    [DataContract]
    [ProtoContract]
    [ProtoInclude(10001, typeof(ActivityRelatedMessage))]
    [ProtoInclude(10003, typeof(CostScheduleItemDescriptionChangedMessage))]
    [ProtoInclude(10004, typeof(CostScheduleItemResourceChangedMessage))]
    [ProtoInclude(10005, typeof(DirectCostScheduleItemZeroSellTextChangedMessage))]
    [ProtoInclude(10013, typeof(QuotationComparisonMessageBase))]
    [ProtoInclude(10015, typeof(QuotationComparisonValueChangedMessage))]
    [ProtoInclude(10016, typeof(ResourceFolderAllocationChangedMessage))]
    [ProtoInclude(10017, typeof(SpreadGroupDescriptionUpdatedMessage))]
    [ProtoInclude(10018, typeof(SpreadGroupNameUpdatedMessage))]
    [ProtoInclude(10019, typeof(SpreadGroupUnitMessage))]
    [ProtoInclude(10022, typeof(CostScheduleItemUnitChangedMessage))]
    public abstract class ProjectScopedMessageForAnEntity : ProjectScopedMessage
    {
        protected ProjectScopedMessageForAnEntity() : base(Guid.Empty) { }

        /// <summary>
        /// Subtypes pass both ids here; the protected parameterless constructor leaves the project
        /// id as Guid.Empty and EntityId empty.
        /// </summary>
        protected ProjectScopedMessageForAnEntity(Guid projectId, Guid entityId) : base(projectId)
        {
            this.EntityId = entityId;
        }

        [DataMember]
        [ProtoMember(200)]
        public Guid EntityId { get; set; }
    }
}
