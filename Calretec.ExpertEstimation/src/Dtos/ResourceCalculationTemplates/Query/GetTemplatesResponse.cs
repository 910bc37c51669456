/*
 * Response carrying a list of resource calculation templates, plus the error and info message
 * lists overridden from ResponseBase.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates.Query
{
    [DataContract]
    [ProtoContract]
    public class GetTemplatesResponse : ResponseBase
    {
        /// <summary>
        /// Starts empty, so a response built with no templates serializes as an empty list rather
        /// than null.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<ResourceCalculationTemplateDto> Templates { get; set; } = new List<ResourceCalculationTemplateDto>();
        /// <summary>
        /// Message tags 1000 and 1001 keep clear of the payload's tag 1.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
