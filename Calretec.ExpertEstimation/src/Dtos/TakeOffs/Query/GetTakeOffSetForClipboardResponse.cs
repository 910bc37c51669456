/*
 * Returns clipboard copies of take-off sets as TakeOffSetClipboardModel entries. This is the same
 * model type accepted by GetTakeOffSetConflictsRequest.ItemsToPaste and
 * TakeOffSetPasteRequest.TakeOffSet. The explicit constructor does nothing, so ClipboardModels and
 * both message lists keep their empty-list initializers.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffs.Query
{
    /// <summary>
    /// Response for GetTakeOffSetForClipboard
    /// </summary>
    [DataContract()]
    [ProtoContract()]
    public class GetTakeOffSetForClipboardResponse : ResponseBase
    {
        /// <summary>
        /// GetTakeOffSetForClipboardResponse Default Constructor
        /// </summary>
        public GetTakeOffSetForClipboardResponse()
        { }

        /// <summary>
        /// Return the List of TakeOffSetClipboardModel
        /// </summary>
        [DataMember()]
        [ProtoMember(1)]
        public List<TakeOffSetClipboardModel> ClipboardModels { get; set; } = new List<TakeOffSetClipboardModel>();

        /// <summary>
        /// Overrides the base error list under tag 1000, well above payload tag 1, so more payload
        /// fields can be numbered without colliding.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        /// <summary>
        /// Info messages use tag 1001. This list starts empty, so appending needs no null check.
        /// </summary>
        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
