/*
 * Represents one node of a resource usage tree for reporting, linked to the parent node object
 * given at construction. Display names are computed on every read. A node shown in a flat list
 * uses its full path, built by walking up the parent chain, while a node shown in the tree uses
 * only its own name. The other fields are plain values filled in by the caller.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ResourceUsage
{
    public class ResourceUsageTreeReportUsageModel : ISortableResourceUsageTreeNode
    {
        private readonly ResourceUsageTreeReportUsageModel _parentNodeModel;

        public ResourceUsageTreeReportUsageModel(ResourceUsageTreeReportUsageModel parentNodeModel)
        {
            _parentNodeModel = parentNodeModel;
        }

        public string Name => BuildDisplayName();
        /// <summary>
        /// This uses the parent's Name, so it follows the parent's own DisplayedInFlatList flag; it
        /// is empty for a root.
        /// </summary>
        public string ParentName => _parentNodeModel?.Name ?? string.Empty;
        /// <summary>
        /// The path is built recursively: a root yields just its NodeName, and each child puts its
        /// parent's full path and " - " in front of its own name. Example: a root Concrete with a
        /// child Slab gives "Concrete - Slab". The cost of each read grows with the node's depth.
        /// </summary>
        public string FullPathName => (_parentNodeModel == null ? string.Empty : _parentNodeModel.FullPathName + " - ") + NodeName;

        public string NodeName { get; set; }
        public UsageTreeNodeType NodeType { get; set; }
        public int? LineNumber { get; set; }
        public int? ParentLineNumber { get; set; }
        public string Description { get; set; }
        public decimal? NodeQuantity { get; set; }
        public decimal? NodeTotal { get; set; }
        public decimal? CumulativeQuantity { get; set; }
        public decimal? CumulativeTotal { get; set; }
        public Guid Id { get; set; }
        public Guid ParentId { get; set; }

        public bool IsFirstChild { get; set; }
        public bool HasUsage { get; set; }
        public bool HasAssignment { get; set; }
        public bool DisplayedInFlatList { get; set; }

        private string BuildDisplayName()
        {
            if (!DisplayedInFlatList)
            {
                return NodeName;
            }
            else
            {
                return FullPathName;
            }
        }
    }
}
