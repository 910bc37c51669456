/*
 * One row of a user column analysis: the column value for the row, costs split into labour,
 * material, plant, subcontract and other, cost and sell totals with their percentages, an item
 * count, and quantities per unit.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Analysis.UserColumn
{
    [ProtoContract]
    [DataContract]
    public class UserColumnAnalysisResultDto
    {
        public UserColumnAnalysisResultDto()
        {
            // Creates the dictionary here, so a new row starts with an empty map of unit
            // quantities rather than null.
            UnitQuantities = new Dictionary<string, decimal>();
		}

		[ProtoMember(1)]
		[DataMember]
		public string Value { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public decimal Labour { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public decimal Material { get; set; }

		[ProtoMember(4)]
		[DataMember]
		public decimal Plant { get; set; }

		[ProtoMember(5)]
		[DataMember]
		public decimal Subcontract { get; set; }

		[ProtoMember(6)]
		[DataMember]
		public decimal Other { get; set; }

		[ProtoMember(7)]
		[DataMember]
		public decimal CostTotal { get; set; }

		[ProtoMember(8)]
		[DataMember]
		public decimal PercentOfCost { get; set; }

		[ProtoMember(9)]
		[DataMember]
		public decimal SellTotal { get; set; }

		[ProtoMember(10)]
		[DataMember]
		public decimal PercentOfSell { get; set; }

		[ProtoMember(11)]
		[DataMember]
		public decimal ItemCount { get; set; }

		/// <summary>
		/// Keyed by unit string, so quantities measured in different units are kept apart.
		/// </summary>
		[ProtoMember(12)]
		[DataMember]
		public Dictionary<string, decimal> UnitQuantities { get; set; }
	}
}
