/*
 * The subset of a resource tree node used for ordering: node type, line numbers and name.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource;

public interface ISortableResourceUsageTreeNode
{
    UsageTreeNodeType NodeType { get; }
    int? LineNumber { get; }
    int? ParentLineNumber { get; }
    string Name { get; }
}
