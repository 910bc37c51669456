/*
 * Base class for nodes in a matrix item usage tree. Each node records its entity, parent, name,
 * line numbers and the matrix item rate, and derives money totals from that fixed rate. Quantities
 * come in two forms: the node's own NodeQuantity and a CumulativeTotalQuantity built up by
 * AccumulateQuantity calls. Each total is the rate times the matching quantity, and it stays null
 * while either factor is null.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.MatrixItem;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices.MatrixItemUsages;

public abstract class MatrixItemUsageNodeModelBase : IAmAMatrixItemUsageTreeNode
{
    /// <summary>
    /// The rate is set only in the constructor, so it stays fixed per node while the quantities may
    /// change.
    /// </summary>
    private readonly decimal? _matrixItemRate;

    /// <summary>
    /// A new Guid is made per instance, separate from EntityId, so two nodes for the same entity
    /// stay distinct.
    /// </summary>
    public Guid Id { get; } = Guid.NewGuid();

    protected MatrixItemUsageNodeModelBase(Guid entityId, Guid parentId, string name, string description, UsageTreeNodeType nodeType, decimal? matrixItemRate, decimal? nodeQuantity = null, int? lineNumber = null, int? parentLineNumber = null)
    {
        ParentId = parentId;
        EntityId = entityId;
        Name = name;
        Description = description;
        NodeQuantity = nodeQuantity;
        NodeType = nodeType;
        _matrixItemRate = matrixItemRate;
        LineNumber = lineNumber;
        ParentLineNumber = parentLineNumber;
    }

    public Guid ParentId { get; }

    public UsageTreeNodeType NodeType { get; }

    public Guid EntityId { get; }

    public string Name { get; set; }

    public string MatrixItemName { get; set; }

    public decimal? MatrixItemRate => _matrixItemRate;

    public string Description { get; set; }

    public decimal? NodeQuantity { get; set; }

    public decimal? CumulativeTotalQuantity { get; private set; }

    /// <summary>
    /// Uses lifted decimal multiplication: a rate of 12.5 and a quantity of 4 give 50, and a null
    /// rate or quantity gives null.
    /// </summary>
    public decimal? NodeTotal => _matrixItemRate * NodeQuantity;

    public decimal? CumulativeTotal => _matrixItemRate * CumulativeTotalQuantity;

    public int? LineNumber { get; set; }

    public int? ParentLineNumber { get; set; }

    /// <summary>
    /// True whenever a node quantity is set, including zero.
    /// </summary>
    public bool HasUsage => NodeQuantity.HasValue;

    public bool HasAssignment { get; protected set; }

    /// <summary>
    /// Null quantities are skipped, the first non-null quantity starts the total, and later ones
    /// add to it. For example, calls with 2, null and 3 leave 5, and at a rate of 10
    /// CumulativeTotal is then 50.
    /// </summary>
    public void AccumulateQuantity(decimal? quantity)
    {
        if (!quantity.HasValue)
        {
            return;
        }

        if (!CumulativeTotalQuantity.HasValue)
        {
            CumulativeTotalQuantity = quantity;

            return;
        }

        // ReSharper disable once PossibleInvalidOperationException
        CumulativeTotalQuantity = CumulativeTotalQuantity + quantity;
    }
}
