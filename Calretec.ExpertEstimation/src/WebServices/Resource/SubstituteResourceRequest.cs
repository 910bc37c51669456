/*
 * Pairs a list of resource ids with one further resource id for a substitution, so every listed id
 * is matched with that same single id.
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
    public class SubstituteResourceRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public List<Guid> ResourceIdsToSubstitute { get; set; } = new List<Guid>();

        /// <summary>
        /// This is a single non-nullable Guid, so if it is left unset it is Guid.Empty.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public Guid ResourceToSubstitute { get; set; }
    }
}
