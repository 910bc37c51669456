using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.OverheadCostSchedule
{
    /// <summary>
    /// Change message containing the id of an entity that has been inserted as a row to be recalculated.
    /// </summary>
    [DataContract(IsReference = false)]
    [ProtoContract]
    public sealed class OverheadCostScheduleItemsAddedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// This message was created in non project context.
        /// </summary>
        public OverheadCostScheduleItemsAddedMessage()
            : base(Guid.Empty)
        {
            // Do nothing
        }

        /// <summary>
        /// Creates an instance of the message for a project.
        /// </summary>
        /// <param name="projectId">The id of the project that was updated</param>
        /// <param name="addedItems">The list of the Ids of Items added.</param>
        /// <param name="scopeReferenceId">The id to use when delta summing groups</param>
        public OverheadCostScheduleItemsAddedMessage(Guid projectId, OverheadCostScheduleItemEntityDto[] addedItems, Guid scopeReferenceId)
            : base(projectId)
        {
            // ToList copies the array into a new list, so later changes to the caller's array do
            // not reach the message. A null array makes ToList throw ArgumentNullException.
            // Because OverwriteList is set, deserialization replaces this list instead of
            // appending to it. For example, two received items give a list of two, not the
            // initializer's empty list plus two.
            AddedItems = addedItems.ToList();
            // This value is stored unchanged, with no check against Guid.Empty. It is the
            // reference id used when delta summing groups.
            ScopeReferenceId = scopeReferenceId;
        }

        /// <summary>
        /// Ids of inserted entities.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<OverheadCostScheduleItemEntityDto> AddedItems { get; set; } = new List<OverheadCostScheduleItemEntityDto>();

        /// <summary>
        /// Reference id used when delta summing groups
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public Guid ScopeReferenceId { get; set; }
    }
}
