/*
 * Response returning a revert DTO and any warning texts per item id, an undo operation id and the
 * failed-item map.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule
{
    [ProtoBuf.ProtoContract]
    [DataContract(IsReference = true)]
    public class UpdateDirectCostScheduleItemTypesResponse :
        SaveWithIdsThatFailedResponseBase
    {
        #region Properties

        /// <summary>
        /// Holds one revert DTO per item id; the map starts empty when a constructor runs.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        [DataMember]
        public Dictionary<Guid, RevertDirectCostScheduleItemTypeDto> ItemPropertiesBeforeUpdate { get; set; } =
            new Dictionary<Guid, RevertDirectCostScheduleItemTypeDto>();

       

        [ProtoBuf.ProtoMember(2)]
        [DataMember]
        public Dictionary<Guid, string[]> UpdatedItemWithWarnings { get; set; } =
            new Dictionary<Guid, string[]>();

        /// <summary>
        /// Non-nullable, unlike the nullable undo id in the outdent and re-insert responses.
        /// </summary>
        [ProtoBuf.ProtoMember(3)]
        [DataMember]
        public Guid UndoableOperationId { get; set; }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        [ProtoBuf.ProtoMember(1000)]
        [DataMember]
        public override Dictionary<Guid, string[]> FailedUpdatedItems { get; set; }

        #endregion
    }
}
