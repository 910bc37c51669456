using Calretec.ExpertEstimation.Enums;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Shared
{
    /// <summary>
    /// A define referenced by a calculation, with the value it had when referenced.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class ReferencedDefineDto : Calretec.ExpertEstimation.Interfaces.IReferenceDefine
    {
        /// <summary>
        /// Parameterless, so callers can fill the define with an object initializer.
        /// </summary>
        public ReferencedDefineDto()
        {
        }

        public ReferencedDefineDto(DefinedValueType scope, string name, string description, string reference, decimal value)
        {
            Scope = scope;
            Name = name;
            Description = description;
            Reference = reference;
            Value = value;
        }

        [DataMember]
        [ProtoMember(1)]
        public DefinedValueType Scope { get; set; }
        [DataMember]
        [ProtoMember(2)]
        public string Name { get; set; }
        [DataMember]
        [ProtoMember(3)]
        public string Description { get; set; }
        [DataMember]
        [ProtoMember(4)]
        public string Reference { get; set; }
        [DataMember]
        [ProtoMember(5)]
        public decimal Value { get; set; }
    }
}
