/*
 * Returns matrix define function metadata as DefineTokenMetadataDto entries, with error and info
 * message lists at protobuf fields 1000 and 1001.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.FunctionMetadata.Query
{
    [ProtoContract]
    [DataContract]
    public class GetMatrixDefineFunctionMetadataResponse : ResponseBase
    {
        /// <summary>
        /// Empty by default, so a response built in code with no metadata still enumerates without
        /// a null check.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<DefineTokenMetadataDto> FunctionMetadata { get; set; } = new List<DefineTokenMetadataDto>();

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
