/*
 * One allocation entry with a code id, a decimal percentage and a CodeAllocationType, under tags 1
 * to 3.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class ReplaceDirectCostScheduleAllocationDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid CodeId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public decimal AllocatedPercentage { get; set; }

        /// <summary>
        /// protobuf-net writes the enum as its integer value. Renumbering CodeAllocationType
        /// members therefore changes what existing payloads mean.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public CodeAllocationType AllocationType { get; set; }
    }
}
