using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ProjectAttachments.ManagedDefinesLinkedToSpreadsheetDtos
{
    /// <summary>
    /// A managed define of a direct cost schedule item's cost estimate that takes its value from a
    /// spreadsheet's named cell.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class DirectCostManagedDefineDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid CostEstimateId { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public int LineNumber { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public string ManagedDefineName { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public string NamedCell { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public Guid SpreadsheetId { get; set; }

        [DataMember]
        [ProtoMember(7)]
        public decimal ManagedDefineValue { get; set; }
    }
}
