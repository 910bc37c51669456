/*
 * Requests that resources be inserted again from their saved re-insert models, optionally within a
 * lock scope.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace Calretec.ExpertEstimation.WebServices.Resource
{
    [DataContract]
    [ProtoContract]
    public class ReInsertRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public List<ResourceReInsertModel> ReinsertModels { get; set; } = new List<ResourceReInsertModel>();
        
        /// <summary>
        /// The scope is nullable, so a request may carry none at all; protobuf-net writes nothing
        /// for a null value.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public Guid? LockScope { get; set; }
    }
}
