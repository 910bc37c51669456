/*
 * Response contracts for matrix operations, readable by protobuf-net and DataContractSerializer.
 * Responses that return data or messages derive from ResponseBase and put their message lists at
 * tags 1000 and 1001. Update responses that report per-item failures derive from
 * SaveWithIdsThatFailedResponseBase and instead put a failure map at tag 1000.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Diagnostics;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Matrices
{
    [ProtoContract]
    [DataContract]
    public class AddMatrixResponse : ResponseBase
    {
        /// <summary>
        /// OverwriteList makes decoding replace this initial empty list rather than add to it. This
        /// stops a reused or pre-filled instance from gaining duplicate entries.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember] 
        public List<MatrixDto> AddedItems { get; set; } = new List<MatrixDto>();

        /// <summary>
        /// Unlike the cash-flow responses, these message-list overrides have no initializer.
        /// </summary>
        [ProtoMember(1000), DataMember] public override List<ResponseMessage> ErrorMessages { get; set; }

        [ProtoMember(1001), DataMember] public override List<ResponseMessage> InfoMessages { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class RemoveMatricesResponse : DeleteResponse
    {
        /// <summary>
        /// This carries one re-insert model per removed matrix. The same element type is what
        /// ReInsertMatricesRequest.MatricesToAdd expects, so removal can be undone by sending the
        /// list back.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember] 
        public List<MatrixReInsertModel> ReInsertModels { get; set; } = new List<MatrixReInsertModel>();
    }

    [ProtoContract]
    [DataContract]
    public class ReInsertMatricesResponse : ResponseBase
    {
        /// <summary>
        /// The ids of the matrices that were re-inserted, in the order the server supplies them.
        /// </summary>
        [ProtoMember(1), DataMember]
        public List<Guid> ReinsertedMatrixIds { get; set; } = new List<Guid>();

        [ProtoMember(1000), DataMember] public override List<ResponseMessage> ErrorMessages { get; set; }

        [ProtoMember(1001), DataMember] public override List<ResponseMessage> InfoMessages { get; set; }
    }
    
    [ProtoContract]
    [DataContract]
    public class UpdateMatrixFieldsResponse : SaveWithIdsThatFailedResponseBase
    {
        /// <summary>
        /// Each failed item's id maps to its string messages. The map has no initializer here, so
        /// it is null unless assigned.
        /// </summary>
        [ProtoMember(1000), DataMember] public override Dictionary<Guid, string[]> FailedUpdatedItems { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class UpdateNameResponse : SaveWithIdsThatFailedResponseBase
    {
        [ProtoMember(1000), DataMember] public override Dictionary<Guid, string[]> FailedUpdatedItems { get; set; }
    }
    
    [ProtoContract]
    [DataContract]
    public class UpdateDescriptionResponse : ResponseBase
    {
        /// <summary>
        /// This response carries no payload of its own. Only the message lists at 1000 and 1001
        /// travel.
        /// </summary>
        [ProtoMember(1000), DataMember] public override List<ResponseMessage> ErrorMessages { get; set; }

        [ProtoMember(1001), DataMember] public override List<ResponseMessage> InfoMessages { get; set; }
    }
    
    [ProtoContract]
    [DataContract]
    public class UpdateUnitResponse : ResponseBase
    {
        [ProtoMember(1000), DataMember] public override List<ResponseMessage> ErrorMessages { get; set; }

        [ProtoMember(1001), DataMember] public override List<ResponseMessage> InfoMessages { get; set; }
    }
}
