using ProtoBuf;
using Calretec.ExpertEstimation.ClipboardModel;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Dtos.TakeOffs.Query
{
    /// <summary>
    /// Request For GetTakeOffSetForClipboard
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetTakeOffSetForClipboardRequest : IRequest
    {
        /// <summary>
        /// Request For GetTakeOffSetForClipboard Default Constructor
        /// </summary>
        public GetTakeOffSetForClipboardRequest()
        {
        }

        /// <summary>
        /// will contain the takeOffSetIds 
        /// </summary>
        [DataMember()]
        [ProtoMember(1)]
        public List<Guid> TakeOffSetIds { get; set; } = new List<Guid>();
    }
}
