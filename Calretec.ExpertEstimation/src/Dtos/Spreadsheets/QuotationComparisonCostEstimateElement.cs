using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Spreadsheets
{
    /// <summary>
    /// An object that represents a Quotation COmparison's CostEstimate that was evaluated while substituting a specific SpreadsheetComponent
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class QuotationComparisonCostEstimateElement
    {
        /// <summary>
        /// Addressed by comparison and quoter together; Success reports substitution for that
        /// quoter's estimate.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid QuotationComparisonId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid QuoterId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string ManagedDefineName { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public bool Success { get; set; }
    }
}
