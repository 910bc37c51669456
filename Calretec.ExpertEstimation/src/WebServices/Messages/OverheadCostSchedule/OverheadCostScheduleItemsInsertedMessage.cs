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
    [DataContract]
    [ProtoContract]
    public sealed class OverheadCostScheduleItemsInsertedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// This message was created in non project context (used for serialization).
        /// </summary>
        public OverheadCostScheduleItemsInsertedMessage()
            : base(Guid.Empty)
        {
            // Nothing to do here.
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OverheadCostScheduleItemsInsertedMessage"/> class.
        /// </summary>
        /// <param name="projectId">The id of the project that was updated</param>
        /// <param name="insertedItems">The list of the Ids of Items inserted.</param>
        public OverheadCostScheduleItemsInsertedMessage(Guid projectId, IEnumerable<OverheadCostScheduleItemEntityDto> insertedItems)
            : base(projectId)
        {
            // ToList enumerates the sequence once, right here. A lazy query is evaluated at
            // construction, so the message holds a fixed snapshot of the items. A null sequence
            // throws ArgumentNullException. Because of OverwriteList, a deserialized message holds
            // only the items that were sent and never the initializer's list with more items added
            // to it.
            InsertedItems = insertedItems.ToList();
        }

        /// <summary>
        /// Ids of inserted entities.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<OverheadCostScheduleItemEntityDto> InsertedItems { get; set; } = new List<OverheadCostScheduleItemEntityDto>();
    }
}
