using Calretec.ExpertEstimation.Enums;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Shared
{
    /// <summary>
    /// DataContract only with no protobuf attributes, so protobuf-net does not carry this type.
    /// </summary>
    [DataContract]
    public class ReferencedDefineDto
    {
        /// <summary>
        /// No parameterless constructor; DataContractSerializer can still create the object without
        /// calling one.
        /// </summary>
        public ReferencedDefineDto(DefinedValueType scope, string name, string description, string reference, decimal value)
        {
            Scope = scope;
            Name = name;
            Description = description;
            Reference = reference;
            Value = value;
        }

        [DataMember]
        public DefinedValueType Scope { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Reference { get; set; }
        [DataMember]
        public decimal Value { get; set; }
    }
}
