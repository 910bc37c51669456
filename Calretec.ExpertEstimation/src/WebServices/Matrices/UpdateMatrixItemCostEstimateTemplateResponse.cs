/*
 * Response to changing matrix item cost estimate templates, returning
 * UpdateMatrixCostEstimateTemplateDto entries, each a location with a template id, next to the
 * inherited message lists.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.Matrices
{
    [ProtoContract]
    [DataContract]
    public class UpdateMatrixItemCostEstimateTemplateResponse : ResponseBase
    {
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; }

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; }

        /// <summary>
        /// Initialized empty, so a reply carrying no updates reads back as an empty list rather
        /// than null.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateMatrixCostEstimateTemplateDto> UpdatedCostEstimateTemplates { get; set; } = new List<UpdateMatrixCostEstimateTemplateDto>();
    }
}
