/*
 * Response carrying group resource estimate modes, plus the error and info message lists
 * overridden from ResponseBase.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources.Query
{
    [ProtoContract, DataContract]
    public class GetGroupResourceEstimateModesResponse : ResponseBase
    {
        /// <summary>
        /// Starts empty, so it is not null even when no modes are sent.
        /// </summary>
        [ProtoMember(1), DataMember]
        public List<GroupResourceEstimateModeDto> GroupResourceEstimateModes { get; set; } = new List<GroupResourceEstimateModeDto>();

        /// <summary>
        /// Both message lists start empty and stay non-null unless they are assigned null.
        /// </summary>
        [ProtoMember(1000), DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001), DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
