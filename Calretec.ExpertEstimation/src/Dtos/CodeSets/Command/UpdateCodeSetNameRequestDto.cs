/*
 * Carries a new name for the entity identified by the inherited Id; the empty constructor lets
 * serializers build an instance before setting its properties.
 */
using ProtoBuf;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CodeSets.Command
{
    [ProtoContract]
    [DataContract]
    public class UpdateCodeSetNameRequestDto : EntityDto
    {
        public UpdateCodeSetNameRequestDto()
        { }

        public UpdateCodeSetNameRequestDto(Guid id, string name)
        {
            Id = id;
            Name = name;
        }

        [ProtoMember(1)]
        [DataMember]
        public string Name { get; set; }
    }
}
