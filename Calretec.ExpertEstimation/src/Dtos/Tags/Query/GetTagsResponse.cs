/*
 * Carries the reply to a tag query. TagsInfo holds a TagsInfoDto whose dictionary maps each tag
 * name to its usage count. TagsInfo has no initializer, so it is null until assigned, unlike the
 * two message lists, which start empty.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Tags.Query
{
    /// <summary>
    /// Get Tags Response
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetTagsResponse : ResponseBase
    {
        /// <summary>
        /// Gets or sets the Tags Info
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public TagsInfoDto TagsInfo { get; set; }

        /// <summary>
        /// Overrides the base error list. Tag 1000 sits far above payload tag 1, so new payload
        /// fields can be numbered without clashing.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        /// <summary>
        /// Info messages use tag 1001, next to the error list. Both start as empty lists, so
        /// messages can be appended without a null check.
        /// </summary>
        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
