/*
 * Pairs an insert position for an overhead cost schedule item, given as a schedule id and a line
 * number, with the update to apply to that item.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules
{
    [ProtoContract]
    [DataContract]
    public class InsertAndUpdateOverheadCostScheduleItemRequest 
    {
        /// <summary>
        /// Parameterless constructor for the serializers; on this path UpdateOverheadRequest stays
        /// null.
        /// </summary>
        public InsertAndUpdateOverheadCostScheduleItemRequest()
        {
        }

        /// <summary>
        /// The nested update request receives only the given id; its other fields keep their
        /// defaults.
        /// </summary>
        public InsertAndUpdateOverheadCostScheduleItemRequest(Guid costScheduleId, int lineNumber, Guid id)
        {
            CostScheduleId = costScheduleId;
            LineNumber = lineNumber;
            UpdateOverheadRequest = new UpdateOverheadCostScheduleItemRequest { Id = id };
        }

        [ProtoMember(1)]
        [DataMember]
        public Guid CostScheduleId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public int LineNumber { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public UpdateOverheadCostScheduleItemRequest UpdateOverheadRequest { get; set; }
    }
}
