/*
 * Response to indenting overhead cost schedule items. It lists the indented ids, the items updated
 * with warning messages and a bool per item id, plus the failed-items dictionary, which is
 * overridden from the base with tag 1000.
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
    public class UpdateOverheadCostScheduleIndentResponse : SaveWithIdsThatFailedResponseBase
    {
        [ProtoMember(1000)]
        [DataMember]
        public override Dictionary<Guid, String[]> FailedUpdatedItems { get; set; }

        [DataMember]
        [ProtoMember(1)]
        public List<Guid> IdsIndented { get; set; } = new List<Guid>();

        [DataMember]
        [ProtoMember(2)]
        public Dictionary<Guid, string[]> UpdatedItemsWithWarnings { get; set; } = new Dictionary<Guid, string[]>();

        /// <summary>
        /// Unlike FailedUpdatedItems, which stays null until set, these three collections start
        /// empty.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public Dictionary<Guid, bool> OriginalIsHiddenValues { get; set; } = new Dictionary<Guid, bool>();
    }
}
