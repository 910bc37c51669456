/*
 * One schedule item affected by a change to global defines. It holds the item id, the original and
 * new quantities, the schedule name, the line number and a prorata eligibility flag.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.GlobalDefines
{
    [DataContract]
    [ProtoContract]
    public class ReferencingScheduleItemToUpdateDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public decimal? OriginalQuantity { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public decimal? NewQuantity { get; set; }

        /// <summary>
        /// Starts as null despite its non-nullable type. The null! only silences the compiler
        /// warning, so the value is null until it is assigned.
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public string ScheduleName { get; set; } = null!;

        [DataMember]
        [ProtoMember(5)]
        public int LineNumber { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public bool IsEligibleForProrata { get; set; }
    }
}
