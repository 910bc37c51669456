/*
 * Response for updating estimated quantities of overhead cost schedule items. It only overrides
 * the base failed-items dictionary with protobuf tag 1000, and that dictionary stays null until
 * set.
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
    public class UpdateOverheadCostScheduleEstimatedQuantitiesResponse : SaveWithIdsThatFailedResponseBase
    {
        [ProtoMember(1000)]
        [DataMember]
        public override Dictionary<Guid, String[]> FailedUpdatedItems { get; set; }
    }
}
