/*
 * Response wrapping one MatrixDefineListDto plus error and info messages, readable by protobuf-net
 * and DataContractSerializer.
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
    public class GetMatrixDefinesResponse : ResponseBase
    {
        /// <summary>
        /// Unlike the message lists this payload has no initializer, so it is null until something
        /// assigns it.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public MatrixDefineListDto MatrixDefineList { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
