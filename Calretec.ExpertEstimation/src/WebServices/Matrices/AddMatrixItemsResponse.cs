/*
 * Response to adding several matrix items, returning their new ids next to the inherited error and
 * info message lists.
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
    public class AddMatrixItemsResponse : ResponseBase
    {
        /// <summary>
        /// Tags 1000 and 1001 match those of the other matrix responses, so the message lists are
        /// laid out the same way in each of them.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; }

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; }

        /// <summary>
        /// Initialized empty, so under protobuf-net a reply with no ids reads back as an empty list
        /// rather than null.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<Guid> NewMatrixItemIds { get; set; } = new List<Guid>();
    }
}
