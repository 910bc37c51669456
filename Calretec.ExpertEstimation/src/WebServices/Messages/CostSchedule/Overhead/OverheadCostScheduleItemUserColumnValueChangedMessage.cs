/*
 * Carries one user-defined column value per overhead cost schedule item, within one project and
 * with an optional client id. Each value is a UserDefinedColumnValueDto that pairs a column id
 * with its text.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.NestedCollectionDtos;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead
{
    [ProtoContract, DataContract]
    public sealed class OverheadCostScheduleItemUserColumnValueChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemUserColumnValueChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemUserColumnValueChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// Each item id maps to a single DTO, so one message can change only one column per item;
        /// changing two columns of the same item needs two messages.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, UserDefinedColumnValueDto> ColumnValuesByItemId { get; set; } = new Dictionary<Guid, UserDefinedColumnValueDto>();
    }
}
