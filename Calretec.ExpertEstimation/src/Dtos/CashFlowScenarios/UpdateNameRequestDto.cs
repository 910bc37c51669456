using System;
using Newtonsoft.Json;
using ProtoBuf;
using System.Runtime.Serialization;


namespace Calretec.ExpertEstimation.Dtos.CashFlowScenarios
{
    /// <summary>
    /// No parameterless constructor exists, so protobuf-net is told to skip the constructor when it
    /// creates this type.
    /// </summary>
    [ProtoContract(SkipConstructor = true), DataContract]
    public class UpdateNameRequestDto
    {
        public UpdateNameRequestDto(Guid id, string name)
        {
            Id = id;
            Name = name;
        }

        [ProtoMember(1), DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2), DataMember]
        public string Name { get; set; }
    }
}
