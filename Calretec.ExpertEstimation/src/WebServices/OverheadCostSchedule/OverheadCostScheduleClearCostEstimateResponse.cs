/*
 * Serializable result of clearing cost estimates on overhead schedule items. It carries the base
 * error and info message lists, plus a map from schedule item id to a cost estimate DTO that is
 * named for restoring.
 */
namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Dtos;
    using Dtos.CostEstimates;

    using ProtoBuf;

    using Shared;

    [ProtoContract]
    [DataContract]
    public class OverheadCostScheduleClearCostEstimateResponse : ResponseBase
    {
        /// <summary>
        /// The base lists are re-declared under tags 1000 and 1001 so they stay clear of this
        /// type's own low tags; changing a tag breaks reading of data already serialized.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();

        /// <summary>
        /// Starts empty, so a receiver sees an empty map rather than null when no entries were
        /// sent.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public Dictionary<Guid, CostEstimateDto> RestoreEstimatePerScheduleItem { get; set; } = new Dictionary<Guid, CostEstimateDto>();
    }
}
