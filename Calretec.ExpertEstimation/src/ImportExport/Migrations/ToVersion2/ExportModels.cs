/*
 * Data contract classes that the migrators use to read and write code sets in one version's shape
 * or another. Every class uses the same contract namespace, and the set and code classes share the
 * names CodeSet and Code. That lets the same XML element be read into whichever version's class a
 * migrator picks. Version 1 nests codes in a tree of levels. Version 2, and version 9 under the
 * ToVersion10 namespace, hold a flat list where each code points to its parent level.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

#region ToVersion2

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion2
{
    /// <summary>
    /// Version 2 shape of a code set: a flat Items list, filled by ToVersion2Migrator.MapCodes.
    /// </summary>
    [DataContract(Name = "CodeSet", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class Version2_CodeSetExportModel
    {
        [DataMember] public string Name { get; set; }

        [DataMember] public string Description { get; set; }

        [DataMember] public IEnumerable<Version2_CodeExportModel> Items { get; set; }
    }

    [DataContract(Name = "Code", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class Version2_CodeExportModel //Version 2 structures the codes in a single list with parent IDs
                                          // instead of using a node-based structure.
    {
        [DataMember] public Guid Id { get; set; }

        /// <summary>
        /// The Id of the containing level. ToVersion2Migrator gives top-level entries Guid.Empty.
        /// </summary>
        [DataMember] public Guid ParentLevelId { get; set; }
        
        [DataMember] public decimal Quantity { get; set; }

        [DataMember] public string Unit { get; set; }

        [DataMember] public string Name { get; set; }

        [DataMember] public string Description { get; set; }

        [DataMember] public string[] ResourceNames { get; set; }

        /// <summary>
        /// Keys are schedule item line numbers and values are percentages; ToVersion10 maps them to
        /// ScheduleItemLineNumber and AllocatedPercentage.
        /// </summary>
        [DataMember] public Dictionary<int, decimal> DirectCostScheduleItems { get; set; }

        [DataMember] public Dictionary<int, decimal> OverheadCostScheduleItems { get; set; }

        [DataMember] public Dictionary<string, List<int>> GroupResourceCostEstimateLines { get; set; }

        /// <summary>
        /// Maps a schedule item line number to the cost estimate line numbers under it.
        /// </summary>
        [DataMember] public Dictionary<int, List<int>> DirectCostScheduleCostEstimateLines { get; set; }

        [DataMember] public Dictionary<int, List<int>> OverheadCostScheduleCostEstimateLines { get; set; }
    }

    /// <summary>
    /// Version 1 shape of a code set: a single root level in CodeList whose Codes hold the tree.
    /// </summary>
    [DataContract(Name = "CodeSet", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class Version1_CodeSetExportModel
    {
        [DataMember] public string Name { get; set; }

        [DataMember] public string Description { get; set; }

        [DataMember] public Version1_CodeLevelExportModel CodeList { get; set; }
    }

    /// <summary>
    /// A level is itself a CodeBase, so levels can nest inside levels to any depth.
    /// </summary>
    [DataContract(Name = "CodeLevel", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class Version1_CodeLevelExportModel : Version1_CodeBaseExportModel
    {
        /// <summary>
        /// Entries are read as their derived type, code or level, which is what the KnownType
        /// attributes on CodeBase allow.
        /// </summary>
        [DataMember] public IEnumerable<Version1_CodeBaseExportModel> Codes { get; set; }
    }

    /// <summary>
    /// KnownType lets DataContractSerializer accept both derived types where a CodeBase is
    /// declared, using their type markers in the XML.
    /// </summary>
    [DataContract(
        Name = "CodeBase",
        Namespace = "http://calretec.com.au/ExpertEstimation"
    )]
    [KnownType(typeof(Version1_CodeExportModel))]
    [KnownType(typeof(Version1_CodeLevelExportModel))]
    public class Version1_CodeBaseExportModel
    {
        [DataMember] public string Name { get; set; }

        [DataMember] public string Description { get; set; }
    }

    /// <summary>
    /// A leaf code in version 1. It has no Id or parent link; its place in the tree gives its
    /// parent.
    /// </summary>
    [DataContract(Name = "Code", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class Version1_CodeExportModel : Version1_CodeBaseExportModel
    {
        [DataMember] public decimal Quantity { get; set; }

        [DataMember] public string Unit { get; set; }

        [DataMember] public string[] ResourceNames { get; set; }

        [DataMember] public Dictionary<int, decimal> DirectCostScheduleItems { get; set; }

        [DataMember] public Dictionary<int, decimal> OverheadCostScheduleItems { get; set; }

        [DataMember] public Dictionary<string, List<int>> GroupResourceCostEstimateLines { get; set; }

        [DataMember] public Dictionary<int, List<int>> DirectCostScheduleCostEstimateLines { get; set; }

        [DataMember] public Dictionary<int, List<int>> OverheadCostScheduleCostEstimateLines { get; set; }
    }
}

#endregion

#region ToVersion 9

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion10
{
    /// <summary>
    /// Read-side shape for the version 10 migration. It has the same members as the version 2 set.
    /// </summary>
    [DataContract(Name = "CodeSet", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class Version9CodeSetExportModel
    {
        [DataMember] public string Name { get; set; }

        [DataMember] public string Description { get; set; }

        [DataMember] public IEnumerable<Version9CodeExportModel> Items { get; set; }
    }

    /// <summary>
    /// Write-side shape for the version 10 migration. It has the same contract name as the version
    /// 9 set, so it replaces the old element in the XML.
    /// </summary>
    [DataContract(Name = "CodeSet", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class Version10CodeSetExportModel
    {
        [DataMember] public string Name { get; set; }

        [DataMember] public string Description { get; set; }

        [DataMember] public IEnumerable<Version10CodeExportModel> Items { get; set; }
    }

    
    /// <summary>
    /// Has the same members as Version2_CodeExportModel and is the form in which
    /// ConvertDirectScheduleCodeAllocations reads each code.
    /// </summary>
    [DataContract(Name = "Code", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public  class Version9CodeExportModel 
    {
        [DataMember] public Guid Id { get; set; }

        [DataMember] public Guid ParentLevelId { get; set; }

        [DataMember] public decimal Quantity { get; set; }

        [DataMember] public string Unit { get; set; }

        [DataMember] public string Name { get; set; }

        [DataMember] public string Description { get; set; }

        [DataMember] public string[] ResourceNames { get; set; }

        [DataMember] public Dictionary<int, decimal> DirectCostScheduleItems { get; set; }

        [DataMember] public Dictionary<int, decimal> OverheadCostScheduleItems { get; set; }

        [DataMember] public Dictionary<string, List<int>> GroupResourceCostEstimateLines { get; set; }

        [DataMember] public Dictionary<int, List<int>> DirectCostScheduleCostEstimateLines { get; set; }

        [DataMember] public Dictionary<int, List<int>> OverheadCostScheduleCostEstimateLines { get; set; }
         
    }
}
#endregion
