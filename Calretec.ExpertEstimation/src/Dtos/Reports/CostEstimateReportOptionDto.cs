/*
 * Holds the settings for a cost estimates report: a display type, how many resource levels to
 * group, whether define values are shown, a title for other resource types, and the selected
 * schedule line numbers, units and user-defined columns.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class CostEstimateReportOptionDto
    {
        [DataMember()]
        [ProtoMember(1)]
        public CostEstimatesToShow DisplayType { get; set; }

        [DataMember()]
        [ProtoMember(2)]
        public int GroupResourceLevels { get; set; }

        [DataMember()]
        [ProtoMember(3)]
        public bool ShowDefineValues { get; set; }

        [DataMember()]
        [ProtoMember(4)]
        public List<int> ScheduleLineNumbers { get; set; } = new List<int>();

        [DataMember()]
        [ProtoMember(5)]
        public string OtherResourceTypeTitle { get; set; } 

        [DataMember()]
        [ProtoMember(6)]
        public List<string> SelectedUnits { get; set; } = new List<string>();

        /// <summary>
        /// Keyed by Guid, the same key type as CostEstimatesReportUserDefinedColumnDto.Id and
        /// CostScheduleItemReportDto.UserDefinedColumnValues.
        /// </summary>
        [DataMember()]
        [ProtoMember(7)]
        public Dictionary<Guid, string> SelectedUserDefinedColumnsById { get; set; } = new Dictionary<Guid, string>();
    }
}
