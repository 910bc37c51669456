/*
 * Request message that carries a list of take-off set ids, in data contract and protobuf form.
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
    /// Removes the take-off sets with these ids.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class RemoveTakeOffSetsRequest : IRequest
    {
        /// <summary>
        /// Starts as an empty list. Protobuf writes no field for a repeated member while it is
        /// empty.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<Guid> Ids { get; set; } = new List<Guid>();
    }
}
