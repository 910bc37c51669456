/*
 * Holds one attribute value on a take-off line, with an id, name, optional value and sort order,
 * and can be copied through ICloneable.
 */
using ProtoBuf;

using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffs
{
    [ProtoContract, DataContract]
    public class TakeOffLineAttributeDto : ICloneable
    {
        [ProtoMember(1), DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2), DataMember]
        public string Name { get; set; }

        [ProtoMember(3), DataMember]
        public decimal? Value { get; set; }

        [ProtoMember(4), DataMember]
        public int SortOrder { get; set; }

        /// <summary>
        /// Every member is a value type or a string, so this member-wise copy shares nothing
        /// mutable with the source.
        /// </summary>
        public object Clone()
        {
            return new TakeOffLineAttributeDto()
            {
                Id = this.Id,
                Name = this.Name,
                Value = this.Value,
                SortOrder = this.SortOrder,
            };
        }
    }
}
