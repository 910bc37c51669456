/*
 * Returns attribute usage data as a list of TakeOffAttributeCacheItemDto entries, each pairing an
 * attribute Name with its Count of uses. The list starts empty, so a reply with no attributes
 * holds an empty list rather than null, and the error and info lists follow the same rule.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffSets.Query
{
    /// <summary>
    /// DistinctTakeOffAttributesFromAllProjectsResponse class
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class DistinctTakeOffAttributesFromAllProjectsResponse : ResponseBase
    {
        /// <summary>
        /// List of Attributes
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<TakeOffAttributeCacheItemDto> AttributeCache { get; set; } = new List<TakeOffAttributeCacheItemDto>();

        /// <summary>
        /// Overrides the base error list under tag 1000, which is kept well apart from payload tag
        /// 1 so the two numbering ranges cannot collide.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        /// <summary>
        /// Info messages go under tag 1001. Like the error list, this list is created empty along
        /// with the object.
        /// </summary>
        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
