using Calretec.ExpertEstimation.Dtos.Matrices;

using ProtoBuf;

using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffs
{
    /// <summary>
    /// Asks to set one attribute, by its id, to a new decimal value on the matrix item with this
    /// name at the given location.
    /// </summary>
    [ProtoContract, DataContract]
    public class TakeOffAttributeUpdateRequest
    {
        [ProtoMember(1), DataMember]
        public string MatrixItemName { get; set; }

        [ProtoMember(2), DataMember]
        public MatrixItemLocation Location { get; set; }

        [ProtoMember(3), DataMember]
        public Guid AttributeId { get; set; }

        [ProtoMember(4), DataMember]
        public decimal NewValue { get; set; }
    }
}
