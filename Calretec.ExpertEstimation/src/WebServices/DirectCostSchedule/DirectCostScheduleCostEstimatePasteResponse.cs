/*
 * Response for a cost estimate paste. It carries a cost estimate DTO per item, the ids of added
 * lines per item, a code set paste context and an undo operation id, alongside ResponseBase's
 * message lists.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule
{
    /// <summary>
    /// The protobuf tags below are declared out of source order (3, 4, 1, 2). The tag numbers, not
    /// the declaration order, fix the wire layout, so renumbering a member breaks peers that still
    /// use the old tags.
    /// </summary>
    [ProtoBuf.ProtoContract]
    [DataContract(IsReference = true)]
    public class DirectCostScheduleCostEstimatePasteResponse :ResponseBase, ICostScheduleCostEstimatePasteResponse
    {

        [ProtoBuf.ProtoMember(3)]
        [DataMember]
        public CodeSetsPasteContext CodeSetsPasteContext { get; set; }

        [ProtoBuf.ProtoMember(4)]
        [DataMember]
        public Guid UndoOperationId { get; set; }

        [ProtoBuf.ProtoMember(1)]
        [DataMember]
        public Dictionary<Guid, CostEstimateDto> RestoreEstimatePerScheduleItem { get; set; } =
            new Dictionary<Guid, CostEstimateDto>();

        /// <summary>
        /// Each value is a whole array of line ids, so changing an item's lines means assigning a
        /// new array rather than appending to it.
        /// </summary>
        [ProtoBuf.ProtoMember(2)]
        [DataMember]
        public Dictionary<Guid, Guid[]> AddedLinesPerScheduleItem { get; set; } = 
            new Dictionary<Guid, Guid[]>();

        /// <summary>
        /// Tags 1000 and 1001 keep the overridden message lists apart from this type's own tags 1
        /// to 4.
        /// </summary>
        [ProtoBuf.ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoBuf.ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
