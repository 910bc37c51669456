/*
 * Request carrying a batch of text updates for overhead cost schedule items. Each entry names an
 * item by id and holds item number, description and unit strings together with an
 * OverheadCostScheduleItemFields value. The batch list starts empty.
 */
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    [DataContract]
    [ProtoContract]
    public class ReplaceOverheadCostScheduleTextRequest : IRequest, IRequestResponse
    {
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateOverheadCostScheduleItemFieldsDto> Requests { get; set; } = new List<UpdateOverheadCostScheduleItemFieldsDto>();
    }
    /// <summary>
    /// Entry type for the batch above, with its own protobuf contract. Each string stays null and
    /// Id stays Guid.Empty unless the caller sets them.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateOverheadCostScheduleItemFieldsDto
    {
        [DataMember]
        [ProtoMember(1)]
        public OverheadCostScheduleItemFields Fields { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string ItemNumber { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public string Description { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public string Unit { get; set; }

    }
}
