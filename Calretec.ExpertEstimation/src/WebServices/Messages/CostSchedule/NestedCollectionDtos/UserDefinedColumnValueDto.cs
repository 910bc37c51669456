/*
 * Pairs a user-defined column id with its string value for one item.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.NestedCollectionDtos
{
    [ProtoContract, DataContract]
    public sealed class UserDefinedColumnValueDto
    {
        /// <summary>
        /// Leaves ColumnId as Guid.Empty and Value as null.
        /// </summary>
        public UserDefinedColumnValueDto()
        {
        }

        public UserDefinedColumnValueDto(Guid columnId, string value)
        {
            ColumnId = columnId;
            Value = value;
        }

        /// <summary>
        /// Tags 1 and 2 identify these fields on the wire; reordering the properties is harmless,
        /// but renumbering the tags breaks existing payloads.
        /// </summary>
        [ProtoMember(1), DataMember]
        public Guid ColumnId { get; set; }

        [ProtoMember(2), DataMember]
        public string Value { get; set; }
    }
}
