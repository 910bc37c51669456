/*
 * Pairs an entity Id with a description; protobuf writes it as subtype 100007 of EntityDto.
 */
using System;
using System.Runtime.Serialization;

using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos
{
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class EntitySelectionDto : EntityDto
    {
        [DataMember]
        [ProtoMember( 1 )]
        public string Description { get; set; }
    }
}
