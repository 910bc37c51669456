/*
 * Response to reverting a move of overhead cost schedule items. It reports the line numbers found
 * incompatible, counts of removed lines and removed parent lines, an orphan-child flag, and the
 * shared error and info lists.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    [DataContract]
    [ProtoContract]
    public class OverheadCostScheduleRevertMoveResponse : ResponseBase
    {
        [DataMember]
        [ProtoMember(1)]
        public List<int> IncompatibleLineNumbers { get; set; } = new List<int>();

        /// <summary>
        /// Both counts are zero unless set, and zero is also what a reader gets when the field is
        /// absent from protobuf data.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public int RemovedLines { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public int RemovedParentLines { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();

        [DataMember]
        [ProtoMember(4)]
        public bool WillLeaveOrphanChildItems { get; set; }
    }
}
