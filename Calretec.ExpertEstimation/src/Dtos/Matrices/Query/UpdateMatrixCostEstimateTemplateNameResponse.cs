using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Matrices.Query
{
    /// <summary>
    /// Response that holds the update cost estimate template name handshake model
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateMatrixCostEstimateTemplateNameResponse : ResponseBase
    {
        /// <summary>
        /// Contains information about the outcome of the request
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateMatrixCostEstimateTemplateNameDto> MatrixCostEstimateTemplateName { get; set; } = new List<UpdateMatrixCostEstimateTemplateNameDto>();

        /// <summary>
        /// List of errors that occurred during request.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        /// <summary>
        /// List of information messages that occurred during the action.
        /// </summary>
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
