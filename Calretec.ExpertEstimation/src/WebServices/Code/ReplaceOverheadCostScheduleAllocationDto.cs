/*
 * One overhead allocation entry with a code id and a decimal percentage under tags 1 and 2. Unlike
 * the direct-cost entry, it has no allocation type.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class ReplaceOverheadCostScheduleAllocationDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid CodeId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public decimal AllocatedPercentage { get; set; }
    }
}
