/*
 * Serializable response for a user column values update, exposing the base failed-items map, Guid
 * to error strings, under tag 1000.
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
    public class UpdateOverheadCostScheduleItemUserColumnValuesResponse : SaveWithIdsThatFailedResponseBase
    {
        [ProtoMember(1000)]
        [DataMember]
        public override Dictionary<Guid, string[]> FailedUpdatedItems { get; set; }
    }
}
