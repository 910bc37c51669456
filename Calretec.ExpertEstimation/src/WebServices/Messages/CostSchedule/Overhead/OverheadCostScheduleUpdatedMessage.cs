/*
 * Sends full OverheadCostScheduleItemEntityDto entries for the overhead cost schedule items
 * updated in one project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead
{
    [ProtoContract, DataContract]
    public sealed class OverheadCostScheduleUpdatedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleUpdatedMessage() : base(Guid.Empty)
        {
            // Starts with an empty list, since no property initializer exists.
            UpdatedItems = new List<OverheadCostScheduleItemEntityDto>();
        }

        public OverheadCostScheduleUpdatedMessage(Guid projectId, OverheadCostScheduleItemEntityDto[] updatedItems) : base(projectId)
        {
            // ToList copies the array's elements into a new list, so later changes to the array do
            // not show here; a null array throws ArgumentNullException.
            UpdatedItems = updatedItems.ToList();
        }

        /// <summary>
        /// The private setter lets callers change the list's contents but not swap out the list
        /// itself.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember]
        public List<OverheadCostScheduleItemEntityDto> UpdatedItems { get; private set; }
    }
}
