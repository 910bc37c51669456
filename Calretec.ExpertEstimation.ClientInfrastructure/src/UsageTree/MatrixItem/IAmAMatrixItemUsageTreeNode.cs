/*
 * Node in a matrix item usage tree. It takes identity and parent links from its base interfaces
 * and adds the entity id, matrix item name and rate, node and cumulative quantities and totals,
 * line numbers, and usage and assignment flags.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.MatrixItem;

public interface IAmAMatrixItemUsageTreeNode : IIdentifiable, IHaveAParent
{
    UsageTreeNodeType NodeType { get; }
    Guid EntityId { get; }
    string Name { get; set; }
    string MatrixItemName { get; }
    decimal? MatrixItemRate { get; }
    string Description { get; }
    /// <summary>
    /// Name and NodeQuantity are the only settable members here.
    /// </summary>
    decimal? NodeQuantity { get; set; }
    decimal? CumulativeTotalQuantity { get; }
    decimal? NodeTotal { get; }
    decimal? CumulativeTotal { get; }
    int? LineNumber { get; }
    int? ParentLineNumber { get; }
    bool HasUsage { get; }
    bool HasAssignment { get; }
    void AccumulateQuantity(decimal? quantity);
}
