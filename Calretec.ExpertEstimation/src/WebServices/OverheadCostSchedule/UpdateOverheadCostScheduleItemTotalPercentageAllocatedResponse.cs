/*
 * Serializable response whose only own member is the failed-items map, item id to error strings,
 * re-declared under tag 1000.
 */
namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using ProtoBuf;

    using Shared;

    [ProtoContract]
    [DataContract]
    public class UpdateOverheadCostScheduleItemTotalPercentageAllocatedResponse : SaveWithIdsThatFailedResponseBase
    {
        [ProtoMember(1000)]
        [DataMember]
        public override Dictionary<Guid, string[]> FailedUpdatedItems { get; set; }
    }
}
