/*
 * Request message that holds a list of TakeOffSetPasteRequest entries, serializable by
 * DataContractSerializer and protobuf-net.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.TakeOffSets
{
    /// <summary>
    /// Pastes copied take-off sets into the project.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class PasteTakeOffSetsRequest : IRequest
    {
        /// <summary>
        /// Starts empty rather than null. An empty list names no sets to paste.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<TakeOffSetPasteRequest> TakeOffSetPasteRequests { get; set; } = new List<TakeOffSetPasteRequest>();
    }
}
