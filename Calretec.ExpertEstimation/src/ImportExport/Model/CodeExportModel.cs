/*
 * Describes a code set for export: a CodeSetExportModel holds CodeExportModel items, and each code
 * lists where it is allocated, by resource id, by cost estimate line number inside a group
 * resource or matrix template, and by schedule item line number with a percentage or allocation
 * type. The allocation classes are plain records nested inside a code, so data flows one way from
 * code set to code to allocation. Nothing here checks that referenced lines or ids exist.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    /// <summary>
    /// The contract name leaves out "Line", so exported data uses
    /// GroupResourceCostEstimateCodeAllocations; renaming the class has no effect on the format,
    /// but changing Name does.
    /// </summary>
    [DataContract(Name = "GroupResourceCostEstimateCodeAllocations", Namespace = Constants.EXPORT_NAMESPACE)]
    public class GroupResourceCostEstimateLineCodeAllocationsExportModel
    {
        [DataMember]
        public Guid GroupResourceId { get; set; }

        /// <summary>
        /// One entry can list several line numbers for the same group resource, for example {3, 7}.
        /// </summary>
        [DataMember]
        public int[] CostEstimateLineNumbers { get; set; }
    }

    [DataContract(Name = "MatrixTemplateCodeAllocations", Namespace = Constants.EXPORT_NAMESPACE)]
    public class MatrixTemplateCodeAllocationsExportModel
    {
        [DataMember]
        public Guid MatrixId { get; set; }

        [DataMember]
        public Guid[] MatrixTemplateIds { get; set; }
    }

    /// <summary>
    /// Unlike MatrixTemplateCodeAllocationsExportModel, which lists many templates per matrix, each
    /// instance here names one line of one template, so two lines of the same template take two
    /// entries.
    /// </summary>
    [DataContract(Name = "MatrixTemplateCostEstimateLineCodeAllocations", Namespace = Constants.EXPORT_NAMESPACE)]
    public class MatrixTemplateCostEstimateLineCodeAllocationsExportModel
    {
        [DataMember]
        public Guid MatrixId { get; set; }

        [DataMember]
        public Guid MatrixTemplateId { get; set; }

        [DataMember]
        public int CostEstimateLineNumber { get; set; }
    }

    [DataContract(Name = "Code", Namespace = Constants.EXPORT_NAMESPACE)]
    public class CodeExportModel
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
        public string LookupValue { get; set; }

        /// <summary>
        /// Each element pairs a matrix id with an array of its template ids, not a single Guid as
        /// the property name suggests.
        /// </summary>
        [DataMember]
        public MatrixTemplateCodeAllocationsExportModel[] MatrixTemplateIds { get; set; }

        [DataMember]
        public MatrixTemplateCostEstimateLineCodeAllocationsExportModel[] MatrixTemplateCostEstimateLineAllocations { get; set; }

        [DataMember]
        public Guid[] ResourceIds { get; set; }

        [DataMember]
        public CodeDirectScheduleItemAllocationExportModel[] DirectScheduleItemAllocations { get; set; }

        /// <summary>
        /// Maps an int key to one decimal; unlike DirectScheduleItemAllocations, these entries
        /// carry no Guid id or allocation type.
        /// </summary>
        [DataMember]
        public Dictionary<int, decimal> OverheadCostScheduleItems { get; set; }

        [DataMember]
        public GroupResourceCostEstimateLineCodeAllocationsExportModel[] GroupResourceCostEstimateLineAllocations { get; set; }

        [DataMember]
        public CodeDirectScheduleCostEstimateLineAllocationExportModel[] DirectCostScheduleCostEstimateLines { get; set; }

        /// <summary>
        /// Maps an int key to a list of ints, so one key can own many values; an empty list is
        /// distinct from a missing key.
        /// </summary>
        [DataMember]
        public Dictionary<int, List<int>> OverheadCostScheduleCostEstimateLines { get; set; }
    }

    [DataContract(Name = "CodeScheduleItemAllocation", Namespace = Constants.EXPORT_NAMESPACE)]
    public class CodeScheduleItemAllocationExportModel
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public int ScheduleItemLineNumber { get; set; }

        [DataMember]
        public decimal AllocatedPercentage { get; set; }
    }

    [DataContract(Name = "CodeDirectScheduleItemAllocation", Namespace = Constants.EXPORT_NAMESPACE)]
    public class CodeDirectScheduleItemAllocationExportModel
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public int ScheduleItemLineNumber { get; set; }

        [DataMember]
        public decimal AllocatedPercentage { get; set; }

        [DataMember]
        public Enums.CodeAllocationType AllocationType { get; set; }
    }

    /// <summary>
    /// Pairs one schedule item line with one cost estimate line; the direct variant below adds an
    /// AllocationType.
    /// </summary>
    [DataContract(Name = "CodeScheduleCostEstimateLineAllocation", Namespace = Constants.EXPORT_NAMESPACE)]
    public class CodeScheduleCostEstimateLineAllocationExportModel
    {
        [DataMember]
        public int ScheduleItemLineNumber { get; set; }

        [DataMember]
        public int CostEstimateLineNumber { get; set; }
    }

    [DataContract(Name = "CodeDirectScheduleCostEstimateLineAllocation", Namespace = Constants.EXPORT_NAMESPACE)]
    public class CodeDirectScheduleCostEstimateLineAllocationExportModel
    {
        [DataMember]
        public int ScheduleItemLineNumber { get; set; }

        [DataMember]
        public int CostEstimateLineNumber { get; set; }

        [DataMember]
        public Enums.CodeAllocationType AllocationType { get; set; }
    }

    /// <summary>
    /// Implements ICodeSetBase so an exported code set can be passed to code written against that
    /// interface.
    /// </summary>
    [DataContract(Name = "CodeSet", Namespace = Constants.EXPORT_NAMESPACE)]
    public class CodeSetExportModel : Interfaces.CodeSets.ICodeSetBase
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Reference { get; set; }

        [DataMember]
        public bool ValuesCalculatedBasedOnSpreadResults { get; set; }

        [DataMember]
        public Enums.CodeSetInheritAllocationsMode InheritAllocationsMode { get; set; }

        /// <summary>
        /// Not initialised here, unlike the list-holding models with constructors, so both null and
        /// empty arrays are possible.
        /// </summary>
        [DataMember]
        public CodeExportModel[] Items { get; set; }
    }
}
