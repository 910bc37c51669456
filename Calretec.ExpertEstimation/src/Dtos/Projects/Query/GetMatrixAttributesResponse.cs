/*
 * Response with one MatrixAttributeMetadataListDto payload and the error and info message lists,
 * restated as overrides of ResponseBase.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects.Query
{
    [ProtoContract]
    [DataContract(IsReference = true)]
    public class GetMatrixAttributesResponse : ResponseBase
    {
        [ProtoMember(1)]
        [DataMember]
        public MatrixAttributeMetadataListDto MatrixAttributeMetadataList { get; set; }

        /// <summary>
        /// The overrides restate the base members so the ProtoMember and DataMember tags sit on
        /// this type's own members.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
