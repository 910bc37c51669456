/*
 * Response holding a cost estimate DTO for each schedule item id, plus the error and info message
 * lists inherited from ResponseBase.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule
{
    [ProtoBuf.ProtoContract]
    [DataContract(IsReference = true)]
    public class DirectCostScheduleClearCostEstimateResponse:ResponseBase
    {
        #region Properties

        /// <summary>
        /// The initializer supplies an empty map when a constructor runs. DataContractSerializer
        /// skips constructors and initializers when it deserializes, so a member missing from that
        /// kind of message arrives as null.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        [DataMember]
        public Dictionary<Guid, CostEstimateDto> RestoreEstimatePerScheduleItem { get; set; } =
            new Dictionary<Guid, CostEstimateDto>();

        [ProtoBuf.ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoBuf.ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();

        #endregion
    }
}
