using ProtoBuf;

using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.UserDefinedColumns
{
    /// <summary>
    /// Reports whether a user-defined column conflicts, with its name and reference and the id and
    /// difference text of both the existing and the new column.
    /// </summary>
    [ProtoContract, DataContract]
    public class UserDefinedColumnConflictDto
    {
        /// <summary>
        /// Fields 1 to 7 follow the members' alphabetical order; a new member takes a new number
        /// instead of shifting these.
        /// </summary>
        [ProtoMember(1), DataMember]
        public bool Conflicted { get; set; }

        [ProtoMember(2), DataMember]
        public string ExistingDifferences { get; set; }

        [ProtoMember(3), DataMember]
        public Guid ExistingId { get; set; }

        [ProtoMember(4), DataMember]
        public string Name { get; set; }

        [ProtoMember(5), DataMember]
        public string NewDifferences { get; set; }

        [ProtoMember(6), DataMember]
        public Guid NewId { get; set; }

        [ProtoMember(7), DataMember]
        public string Reference { get; set; }
    }
}
