/*
 * A response built on ResponseBase that carries one SpreadGroupListDto under protobuf tag 1.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SpreadGroups.Query
{
    [ProtoContract]
    [DataContract]
    public class GetSpreadGroupsResponse : ResponseBase
    {
        [ProtoMember(1)]
        [DataMember]
        public SpreadGroupListDto SpreadGroups { get; set; }

        #region hide general error logic

        /// <summary>
        /// Overridden to give ErrorMessages and InfoMessages protobuf tags 1000 and 1001, far from
        /// the payload tag. Both start as empty lists.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();

        #endregion

    }
}
