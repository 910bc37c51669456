using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Matrices
{
    /// <summary>
    /// One default quantity change for the item identified by Id.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateMatrixDefaultQuantityRequestDto
    {
        /// <summary>
        /// Parameterless constructor for the serializers; the public constructor is for callers.
        /// </summary>
        protected UpdateMatrixDefaultQuantityRequestDto() { }

        public UpdateMatrixDefaultQuantityRequestDto(Guid id, decimal defaultQuantity)
        {
            Id = id;
            DefaultQuantity = defaultQuantity;
        }

        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// Decimal keeps quantities calvetro, so values such as 0.1 do not pick up binary rounding.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public decimal DefaultQuantity { get; set; }
    }
}
