/*
 * Describes one item for a prorata update by id, schedule name and line number, with original and
 * new quantities that may each be null.
 */
using ProtoBuf;

using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos
{
    [ProtoContract, DataContract]
    public class ProrataEligibleItemDto
    {
        [ProtoMember(1), DataMember]
        public Guid Id { get; set; }
        [ProtoMember(2), DataMember]
        public decimal? OriginalQuantity { get; set; }
        [ProtoMember(3), DataMember]
        public decimal? NewQuantity { get; set; }
        [ProtoMember(4), DataMember]
        public string ScheduleName { get; set; }
        [ProtoMember(5), DataMember]
        public int LineNumber { get; set; }
    }
}
