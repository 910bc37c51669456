/*
 * Serializable response whose only own member is the failed-items map, Guid to error strings,
 * re-declared from the base under tag 1000.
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
    public class UpdateOverheadCostScheduleItemDirectPercentageAllocatedResponse : SaveWithIdsThatFailedResponseBase
    {
        [ProtoMember(1000)]
        [DataMember]
        public override Dictionary<Guid, string[]> FailedUpdatedItems { get; set; }
    }
}
