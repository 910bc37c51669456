/*
 * Describes one function parameter by its name, its description and its position Index.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.FunctionMetadata
{
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class ParameterDto
    {
        /// <summary>
        /// The protected parameterless constructor lets serializers create the object, while
        /// application code has to go through the constructor that sets all three values.
        /// </summary>
        protected ParameterDto()
        {
        }

        public ParameterDto(string name, string description, int index)
        {
            Name = name;
            Description = description;
            Index = index;
        }

        [DataMember, ProtoMember(1)]
        public string Name { get; set; }

        [DataMember, ProtoMember(2)]
        public string Description { get; set; }

        [DataMember, ProtoMember(3)]
        public int Index { get; set; }
    }
}
