/*
 * Names a code set and a code under tags 200 and 201, and maps Guid keys to decimal percentages
 * under tag 1.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class UpdateDirectScheduleAllocationPercentagesDto
    {
        [ProtoMember(200)]
        [DataMember]
        public Guid CodeSetId { get; set; }

        [ProtoMember(201)]
        [DataMember]
        public Guid CodeId { get; set; }

        /// <summary>
        /// Keys are unique, so each key can carry only one percentage in a single message.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Dictionary<Guid, decimal> AllocatedPercentagesByAllocationId { get; set; } = new Dictionary<Guid, decimal>();
    }
}
