/*
 * Response for an indent change. It returns the ids that were indented, ids updated with warning
 * texts, a hidden flag per item id and the failed-item map.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule
{
    [ProtoBuf.ProtoContract]
    [DataContract(IsReference = true)]
    public class UpdateDirectCostScheduleIndentResponse :
        SaveWithIdsThatFailedResponseBase
    {

        #region Properties

        [ProtoBuf.ProtoMember(1)]
        [DataMember]
        public List<Guid> IdsIndented { get; set; } = new List<Guid>();

        [ProtoBuf.ProtoMember(2)]
        [DataMember]
        public Dictionary<Guid, string[]> UpdatedItemsWithWarnings { get; set; } =
            new Dictionary<Guid, string[]>();


        /// <summary>
        /// Holds one bool per item id. An id missing from this map has no recorded flag, which is
        /// different from a flag of false.
        /// </summary>
        [ProtoBuf.ProtoMember(3)]
        [DataMember]
        public Dictionary<Guid, bool> OriginalIsHiddenValues { get; set; } =
            new Dictionary<Guid, bool>();


        /// <summary>
        /// Unlike the three members above, this map is still null until assigned.
        /// </summary>
        [ProtoBuf.ProtoMember(1000)]
        [DataMember]
        public override Dictionary<Guid, string[]> FailedUpdatedItems { get; set; }

        #endregion
    }
}
