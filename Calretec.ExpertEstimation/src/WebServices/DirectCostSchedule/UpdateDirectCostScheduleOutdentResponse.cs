/*
 * Response listing the outdented item ids, an optional undo operation id and the failed-item map.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule
{
    [ProtoBuf.ProtoContract]
    [DataContract(IsReference = true)]
    public class UpdateDirectCostScheduleOutdentResponse :
        SaveWithIdsThatFailedResponseBase
    {
        #region Properties

        [ProtoBuf.ProtoMember(1)]
        [DataMember]
        public List<Guid> IdsOutdented { get; set; } = new List<Guid>();

      
        /// <summary>
        /// Nullable, so a missing id is told apart from every real Guid; protobuf-net writes
        /// nothing for it when it is null.
        /// </summary>
        [ProtoBuf.ProtoMember(2)]
        [DataMember]
        public Guid? UndoableOperationId { get; set; }

        /// <summary>
        /// Null until set.
        /// </summary>
        [ProtoBuf.ProtoMember(1000)]
        [DataMember]
        public override Dictionary<Guid, string[]> FailedUpdatedItems { get; set; }

        #endregion
    }
}
