/*
 * Defines data-contract shapes for code records in the version 10 migration, each placed in one
 * explicit XML namespace. A code record links resources by name. It also holds allocations to
 * direct schedule items, overhead amounts keyed by item number, and links to cost estimate lines.
 * Two allocation base types each have a direct subtype that adds an allocation-type enum.
 */
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion10
{
    [DataContract(Name = "Code", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class Version10CodeExportModel
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public Guid ParentLevelId { get; set; }

        [DataMember]
        public decimal Quantity { get; set; }

        [DataMember]
        public string Unit { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string[] ResourceNames { get; set; }

        [DataMember]
        public Version10CodeDirectScheduleItemAllocationExportModel[] DirectScheduleItemAllocations { get; set; }

        /// <summary>
        /// Dictionaries serialize as lists of key/value pairs, and their keys must be unique, so
        /// one overhead item number maps to exactly one amount.
        /// </summary>
        [DataMember]
        public Dictionary<int, decimal> OverheadCostScheduleItems { get; set; }

        /// <summary>
        /// Each string key maps to a list of integers; a key cannot appear twice, but the entries
        /// in a list may repeat.
        /// </summary>
        [DataMember]
        public Dictionary<string, List<int>> GroupResourceCostEstimateLines { get; set; }

        [DataMember]
        public Version10CodeDirectScheduleCostEstimateLineAllocationExportModel[] DirectCostScheduleCostEstimateLines { get; set; }

        [DataMember]
        public Dictionary<int, List<int>> OverheadCostScheduleCostEstimateLines { get; set; }
    }

    [DataContract(Name = "CodeScheduleItemAllocation", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class Version10CodeScheduleItemAllocationExportModel
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public int ScheduleItemLineNumber { get; set; }

        [DataMember]
        public decimal AllocatedPercentage { get; set; }
    }

    /// <summary>
    /// The base contract's members serialize before AllocationType, because data-contract
    /// serialization writes base members first.
    /// </summary>
    [DataContract(Name = "CodeDirectScheduleItemAllocation", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class Version10CodeDirectScheduleItemAllocationExportModel : Version10CodeScheduleItemAllocationExportModel
    {
        [DataMember]
        public CodeAllocationType AllocationType { get; set; }
    }

    /// <summary>
    /// Carries only the pair of line numbers, with no Id, unlike the item allocation base above.
    /// </summary>
    [DataContract(Name = "CodeScheduleCostEstimateLineAllocation", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class Version10CodeScheduleCostEstimateLineAllocationExportModel
    {
        [DataMember]
        public int ScheduleItemLineNumber { get; set; }

        [DataMember]
        public int CostEstimateLineNumber { get; set; }
    }

    [DataContract(Name = "CodeDirectScheduleCostEstimateLineAllocation", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class Version10CodeDirectScheduleCostEstimateLineAllocationExportModel : Version10CodeScheduleCostEstimateLineAllocationExportModel
    {
        [DataMember]
        public CodeAllocationType AllocationType { get; set; }
    }
}
