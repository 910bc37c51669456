/*
 * Response returning one ProjectCalculationStatusesDto under the name Result, with the error and
 * info message lists.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects.Query
{
    [ProtoContract]
    [DataContract(IsReference = true)]
    public class HaveProjectResourcesBeenCalculatedResponse : ResponseBase
    {
        /// <summary>
        /// Despite sharing the name Result with the boolean responses, this one is an object and is
        /// null when unassigned.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public ProjectCalculationStatusesDto Result { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
