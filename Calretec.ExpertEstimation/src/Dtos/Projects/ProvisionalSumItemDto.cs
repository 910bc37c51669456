/*
 * Describes one provisional sum line by its Guid, line and item numbers, description and unit,
 * plus two nullable amounts.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
    [ProtoContract]
    [DataContract]
    public class ProvisionalSumItemDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public int LineNumber { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string ItemNumber { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public string Description { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public string Unit { get; set; }

        /// <summary>
        /// ProvisionalSum and EnteredProvisionalSum are both nullable, so each can be absent on its
        /// own. This class does not link one to the other.
        /// </summary>
        [ProtoMember(6)]
        [DataMember]
        public decimal? ProvisionalSum { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public decimal? EnteredProvisionalSum { get; set; }
    }
}
