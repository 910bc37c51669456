/*
 * Carries a project id, an optional ClientId and a map from item id to one
 * UserDefinedColumnValueDto, marked for protobuf-net and DataContract serialization. The map is
 * filled after construction.
 */
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.NestedCollectionDtos;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract]
    [DataContract]
    public sealed class DirectCostScheduleItemUserColumnValuesChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Only one UserDefinedColumnValueDto fits per item id because dictionary keys are unique,
        /// and setting the indexer twice keeps the last value.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, UserDefinedColumnValueDto> ColumnValuesByItemId { get; set; } =
            new Dictionary<Guid, UserDefinedColumnValueDto>();

        public DirectCostScheduleItemUserColumnValuesChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemUserColumnValuesChangedMessage(Guid projectId, int? clientId = null) :
            base(projectId)
        {
            ClientId = clientId;
        }
    }
}
