/*
 * Response to adding one matrix item, carrying the new item's id under tag 1 beside the error and
 * info message lists inherited from ResponseBase.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.Matrices
{
    [ProtoContract]
    [DataContract]
    public class AddMatrixItemResponse : ResponseBase
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid NewMatrixItemId { get; set; }

        /// <summary>
        /// The message overrides sit at tags 1000 and 1001, well clear of the low tags used by the
        /// type's own members.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; }

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; }
    }
}
