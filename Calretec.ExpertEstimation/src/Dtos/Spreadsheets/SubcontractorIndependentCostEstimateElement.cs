using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Spreadsheets
{
    /// <summary>
    /// An object that represents the independent CostEstimate that was evaluated while substituting a specific SpreadsheetComponent
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class SubcontractorIndependentCostEstimateElement
    {
        /// <summary>
        /// Keyed by comparison rather than comparison item, one per subcontractor and comparison.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid SubcontractorId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid SubcontractorComparisonId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string ManagedDefineName { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public bool Success { get; set; }
    }
}
