/*
 * Node in a resource usage tree: identity and parent from its bases, plus entity id, name,
 * description, line numbers, target resource rate, node and cumulative quantities, and usage and
 * assignment flags.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource;

public interface IAmAResourceUsageTreeNode : IIdentifiable, IHaveAParent
{
    UsageTreeNodeType NodeType { get; }
    Guid EntityId { get; }
    string Name { get; set; }
    string Description { get; }
    /// <summary>
    /// Line numbers can be set here, unlike on the matrix item node.
    /// </summary>
    int? LineNumber { get; set; }
    int? ParentLineNumber { get; set; }
    decimal TargetResourceRate { get; }
    decimal? NodeQuantity { get; set; }
    decimal? CumulativeTotalQuantity { get; }
    bool HasUsage { get; }
    bool HasAssignment { get; }
    void AccumulateQuantity(decimal? quantity);
}
