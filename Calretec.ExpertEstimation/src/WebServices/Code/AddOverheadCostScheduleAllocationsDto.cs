/*
 * Carries a code set id and a code id under tags 200 and 201, plus a map from Guid keys to decimal
 * amounts under tag 2.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class AddOverheadCostScheduleAllocationsDto
    {
        [ProtoMember(200)]
        [DataMember]
        public Guid CodeSetId { get; set; }

        [ProtoMember(201)]
        [DataMember]
        public Guid CodeId { get; set; }

        /// <summary>
        /// Because this is a Dictionary, each Guid key can carry only one amount per message.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public Dictionary<Guid, decimal> ItemAllocations { get; set; } = new Dictionary<Guid, decimal>();
    }
}
