/*
 * Holds resource usage as two maps: one quantity per unit, keyed by string, and one quantity per
 * resource, keyed by Guid.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules
{
    [ProtoContract]
    [DataContract]
    public class ResourceUsageDto
    {
        /// <summary>
        /// OverwriteList makes deserialization replace the initialized dictionary rather than merge
        /// into it.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<string, decimal> UnitQuantities { get; set; } = new();

        [ProtoMember(2, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, decimal> ResourceQuantities { get; set; } = new();
    }
}
