using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CodeSets.Command
{
    /// <summary>
    /// The private constructor and private setter leave the two-argument constructor as the only
    /// public way to build this. Serializers still fill Reference through them.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateCodeSetReferenceRequestDto : EntityDto
    {
        private UpdateCodeSetReferenceRequestDto()
        {
        }

        public UpdateCodeSetReferenceRequestDto(Guid id, string reference)
        {
            Id = id;
            Reference = reference;
        }

        [ProtoMember(1)]
        [DataMember]
        public string Reference { get; private set; }
    }
}
