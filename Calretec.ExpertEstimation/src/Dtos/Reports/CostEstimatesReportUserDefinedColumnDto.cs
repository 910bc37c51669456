/*
 * Describes one user-defined column known to a cost estimates report; the key type of its Guid Id
 * matches CostScheduleItemReportDto.UserDefinedColumnValues and the options'
 * SelectedUserDefinedColumnsById.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class CostEstimatesReportUserDefinedColumnDto
    {
        [DataMember()]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember()]
        [ProtoMember(2)]
        public string Name { get; set; }

        [DataMember()]
        [ProtoMember(3)]
        public string Description { get; set; }

        [DataMember()]
        [ProtoMember(4)]
        public string Reference { get; set; }
    }
}
