/*
 * Carries a new description for the entity named by the inherited Id; the parameterless
 * constructor lets serializers create an empty instance before filling both values.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CodeSets.Command
{
    [ProtoContract]
    [DataContract]
    public class UpdateCodeSetDescriptionRequestDto : EntityDto
    {
        public UpdateCodeSetDescriptionRequestDto()
        {
        }

        public UpdateCodeSetDescriptionRequestDto(Guid id, string description)
        {
            Id = id;
            Description = description;
        }

        [ProtoMember(1)]
        [DataMember]
        public string Description { get; set; }
    }
}
