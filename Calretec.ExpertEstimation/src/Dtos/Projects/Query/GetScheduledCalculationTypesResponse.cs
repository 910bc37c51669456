/*
 * Response returning a list of ScheduledCalculationType enum values alongside the error and info
 * message lists.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects.Query
{
    [ProtoContract]
    [DataContract(IsReference = true)]
    public class GetScheduledCalculationTypesResponse : ResponseBase
    {
        /// <summary>
        /// Enum values travel as their underlying numbers in protobuf, so renumbering
        /// ScheduledCalculationType members changes what existing readers decode; the list starts
        /// empty.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<ScheduledCalculationType> ScheduledCalculationTypes { get; set; } = new List<ScheduledCalculationType>();

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
