/*
 * Maps each define id to whether that define is referenced. An id that is absent from the map has
 * no reported state.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.GlobalDefines
{
    [ProtoContract]
    [DataContract]
    public class GlobalDefineReferenceCheckDto
    {
        [DataMember, ProtoMember(1)]
        public Dictionary<Guid, bool> IsDefineReferencedById { get; set; } = new Dictionary<Guid, bool>();

    }
}
