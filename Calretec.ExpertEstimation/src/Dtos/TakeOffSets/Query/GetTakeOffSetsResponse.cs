/*
 * Returns take-off sets as a list of TakeOffSetDto. Each entry exposes a name, description,
 * reference name and attribute lock id. This list, the error list and the info list all start
 * empty.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffSets.Query
{
    /// <summary>
    /// GetTakeOffSetsResponse class
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetTakeOffSetsResponse : ResponseBase
    {
        /// <summary>
        /// List of Take Off Sets
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<TakeOffSetDto> TakeOffSets { get; set; } = new List<TakeOffSetDto>();

        /// <summary>
        /// Overrides the base error list under tag 1000, well above payload tag 1.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        /// <summary>
        /// Info messages use tag 1001. Like the error list, this list is never null on a new
        /// instance.
        /// </summary>
        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
