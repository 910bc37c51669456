/*
 * Response for updating the exclude-from-project setting of overhead cost schedule items. It only
 * tags the inherited failed-items dictionary as 1000, and that dictionary stays null until set.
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
    public class UpdateOverheadCostScheduleExcludeFromProjectResponse : SaveWithIdsThatFailedResponseBase
    {
        [ProtoMember(1000)]
        [DataMember]
        public override Dictionary<Guid, String[]> FailedUpdatedItems { get; set; }
    }
}
