/*
 * Response to re-inserting matrix items, returning the new item ids beside the error and info
 * message lists at tags 1000 and 1001.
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
    public class ReInsertMatrixItemsResponse : ResponseBase
    {
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; }

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; }

        /// <summary>
        /// Initialized empty, so under protobuf-net a reply with no new ids reads back as an empty
        /// list rather than null.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<Guid> NewMatrixItemIds { get; set; } = new List<Guid>();
    }
}
