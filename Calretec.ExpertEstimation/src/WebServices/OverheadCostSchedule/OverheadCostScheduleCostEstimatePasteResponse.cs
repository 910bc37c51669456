/*
 * Serializable result of pasting cost estimates into overhead schedule items, implementing the
 * shared paste-response interface. Besides the base error and info lists, it returns, per schedule
 * item id, an estimate kept for restoring and the ids of the lines that were added. It also
 * returns a code set paste context and an undo operation id.
 */
namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Dtos;
    using Dtos.CodeSets;
    using Dtos.CostEstimates;

    using Interfaces;

    using ProtoBuf;

    using Shared;

    [ProtoContract]
    [DataContract]
    public class OverheadCostScheduleCostEstimatePasteResponse : ResponseBase, ICostScheduleCostEstimatePasteResponse
    {
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();

        [DataMember]
        [ProtoMember(1)]
        public Dictionary<Guid, CostEstimateDto> RestoreEstimatePerScheduleItem { get; set; } = new Dictionary<Guid, CostEstimateDto>();

        /// <summary>
        /// Each schedule item id maps to the Guid array of lines added to it; like the restore map,
        /// it starts empty rather than null.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public Dictionary<Guid, Guid[]> AddedLinesPerScheduleItem { get; set; } = new Dictionary<Guid, Guid[]>();

        [DataMember]
        [ProtoMember(3)]
        public CodeSetsPasteContext CodeSetsPasteContext { get; set; }

        /// <summary>
        /// A value type with no initializer, so it is Guid.Empty unless the server sets it.
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public Guid UndoOperationId { get; set; }
    }
}
