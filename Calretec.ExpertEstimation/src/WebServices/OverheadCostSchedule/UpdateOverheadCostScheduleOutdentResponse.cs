/*
 * Response to outdenting overhead cost schedule items. It lists the outdented ids under tag 1 and
 * an optional undoable operation id under tag 2, and overrides the failed-items dictionary with
 * tag 1000.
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
    public class UpdateOverheadCostScheduleOutdentResponse : SaveWithIdsThatFailedResponseBase
    {
        [ProtoMember(1000)]
        [DataMember]
        public override Dictionary<Guid, String[]> FailedUpdatedItems { get; set; }

        [DataMember]
        [ProtoMember(1)]
        public List<Guid> IdsOutdented { get; set; } = new List<Guid>();

        /// <summary>
        /// Nullable, so a response can carry no undoable operation id at all, which is distinct
        /// from carrying Guid.Empty.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public Guid? UndoableOperationId { get; set; }
    }
}
