/*
 * Request message that wraps a list of UpdateTakeOffSetNameRequest entries, serializable by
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
    /// Renames take-off sets, one request per set.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateNameRequest : IRequest
    {
        /// <summary>
        /// Defaults to an empty list, so an unset request holds zero renames instead of null.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateTakeOffSetNameRequest> UpdateNameRequests { get; set; } = new List<UpdateTakeOffSetNameRequest>();
    }
}
