/*
 * Message-only response: it overrides the error and info lists from ResponseBase to give them
 * serializer tags and empty defaults.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule
{
    [ProtoBuf.ProtoContract]
    [DataContract(IsReference = true)]
    public class DirectCostScheduleRestoreFormulaResponse:ResponseBase
    {
        /// <summary>
        /// These use the same tag numbers as the sibling responses: 1000 for errors and 1001 for
        /// info.
        /// </summary>
        [ProtoBuf.ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoBuf.ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
