/*
 * One line of the item resource unit analysis, identifying an item by id, line number and item
 * number, with its unit, optional quantity and totals per unit name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class ItemResourceUnitAnalysisReportItemDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public int LineNumber { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string ItemNumber { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public string Description { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public string Unit { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public decimal? Quantity { get; set; }

        /// <summary>
        /// Keyed by string like the report-level UnitTotals; starts empty rather than null.
        /// </summary>
        [DataMember]
        [ProtoMember(7)]
        public Dictionary<string, decimal> UnitTotals { get; set; } = new Dictionary<string, decimal>();

        [DataMember]
        [ProtoMember(8)]
        public bool IsRateOnly { get; set; }
    }
}
