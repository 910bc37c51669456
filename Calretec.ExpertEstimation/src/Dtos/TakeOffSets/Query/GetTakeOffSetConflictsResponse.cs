/*
 * Reports paste conflicts as a list of TakeOffSetsConflictDto. Each entry names the take-off set
 * and reference being pasted and flags whether the name or the reference clashes. It also carries
 * the existing item's name, reference, description and difference text. Conflicts starts as an
 * empty list.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffSets.Query
{
    /// <summary>
    ///  GetTakeOffSetConflicts Response.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetTakeOffSetConflictsResponse : ResponseBase
    {
        /// <summary>
        ///  List of TakeOffSetsConflictDto.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<TakeOffSetsConflictDto> Conflicts { get; set; } = new List<TakeOffSetsConflictDto>();

        /// <summary>
        /// Overrides the base error list under tag 1000, which is kept clear of payload tag 1.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        /// <summary>
        /// Info messages use tag 1001. This list also starts empty.
        /// </summary>
        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
