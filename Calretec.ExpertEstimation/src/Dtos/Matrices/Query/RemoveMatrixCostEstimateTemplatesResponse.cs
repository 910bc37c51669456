using System.Runtime.Serialization;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Dtos.Matrices.Query
{
    /// <summary>
    /// Response that holds the re-insert models of the removed Matrix Cost Estimate Templates
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class RemoveMatrixCostEstimateTemplatesResponse : ResponseBase
    {
        /// <summary>
        /// Re-insert models of the Matrix Cost Estimate Templates that were removed
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<MatrixCostEstimateTemplateReInsertModel> MatrixCostEstimateTemplate { get; set; } = new List<MatrixCostEstimateTemplateReInsertModel>();

        /// <summary>
        /// List of error messages that occurred during the request. These are messages that
        /// is presented to the user as to why the request failed.
        /// 
        /// May be null if the query returned without errors.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        /// <summary>
        /// List of info messages that were produced by the request.
        /// 
        /// May be null if no info messages were produced.
        /// </summary>
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
