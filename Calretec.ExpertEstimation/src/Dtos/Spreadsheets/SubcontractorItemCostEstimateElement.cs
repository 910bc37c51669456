using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Spreadsheets
{
    /// <summary>
    /// An object that represents a CostEstimate for a subcontractor comparison item that was evaluated while substituting a specific SpreadsheetComponent
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class SubcontractorItemCostEstimateElement
    {
        /// <summary>
        /// Addressed by subcontractor and comparison item together, unlike the independent estimate
        /// element which uses the comparison id.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid SubcontractorId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid SubcontractorComparisonItemId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string ManagedDefineName { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public bool Success { get; set; }
    }
}
