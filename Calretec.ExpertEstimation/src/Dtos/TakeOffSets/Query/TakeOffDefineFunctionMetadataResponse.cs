/*
 * Returns metadata for define functions as a list of DefineTokenMetadataDto, which stays empty
 * until it is filled. Errors and infos travel in the message lists that override ResponseBase
 * under tags 1000 and 1001, so this payload can keep tag 1 without a clash.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffSets.Query
{
    /// <summary>
    ///  Метаданные для сокращенных функций.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class TakeOffDefineFunctionMetadataResponse : ResponseBase
    {
        /// <summary>
        ///  Список метаданных для сокращенных функций.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<DefineTokenMetadataDto> TokenMetadataDtos { get; set; } = new List<DefineTokenMetadataDto>();

        /// <summary>
        /// Overrides the base error list. It starts empty, so appending never needs a null check.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        /// <summary>
        /// Info messages use tag 1001, next to the error list.
        /// </summary>
        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
