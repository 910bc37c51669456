/*
 * Request payload describing one activity to import, with its identifier, name, dates and
 * predecessor references as flat serializable fields.
 */
using ProtoBuf;

using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Activities
{
    [ProtoContract]
    [DataContract]
    public class ImportActivityRequestDto
    {
        [DataMember]
        [ProtoMember(1)]
        public int UniqueId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public DateTime StartDate { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public DateTime FinishDate { get; set; }

        /// <summary>
        /// Defaults to an empty array, so the property is not null when a payload omits
        /// predecessors.
        /// </summary>
        [ProtoMember(5, OverwriteList = true)]
        [DataMember]
        public string[] Predecessors { get; set; } = Array.Empty<string>();
    }
}
