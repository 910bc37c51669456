/*
 * Requests removal of resources by id; the plain and recursive variants carry identical lists, so
 * which kind of removal is wanted is decided by the request class alone.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace Calretec.ExpertEstimation.WebServices.Resource
{
    [DataContract]
    [ProtoContract]
    public class DeleteRequest : IRequest
    {
        [DataMember(Order = 1)]
        [ProtoMember(1)]
        public List<Guid> IdsToRemove { get; set; } = new List<Guid>();
    }

    [DataContract]
    [ProtoContract]
    public class RecursiveDeleteRequest : IRequest
    {
        [DataMember(Order = 1)]
        [ProtoMember(1)]
        public List<Guid> IdsToRemove { get; set; } = new List<Guid>();
    }
}
