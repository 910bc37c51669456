/*
 * Response to updating the resources of overhead cost schedule items. It carries a Guid-to-Guid id
 * map that starts empty, a ShouldStop flag that is false unless set, and the failed-items
 * dictionary overridden with tag 1000.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    [DataContract]
    [ProtoContract]
    public class UpdateOverheadCostScheduleResourcesResponse : SaveWithIdsThatFailedResponseBase
    {
        [ProtoMember(1)]
        [DataMember]
        public Dictionary<Guid,Guid> IdMap { get; set; } = new Dictionary<Guid, Guid>();

        [ProtoMember(1000)]
        [DataMember]
        public override Dictionary<Guid, String[]> FailedUpdatedItems { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public bool ShouldStop { get; set; }
    }
}
