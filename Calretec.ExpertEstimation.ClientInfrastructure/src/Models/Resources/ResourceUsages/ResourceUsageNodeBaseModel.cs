/*
 * Shared base for every node in a resource usage tree. A node points to its parent through
 * ParentId and to the thing it stands for through EntityId, and it carries the target resource
 * rate plus optional line numbers. NodeQuantity is this node's own usage, and
 * CumulativeTotalQuantity starts at that value; AccumulateQuantity then adds further quantities to
 * the total. Id is generated for each instance, so each node has its own identity even when
 * EntityId is Guid.Empty or repeated. Subclasses set HasAssignment themselves.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages
{
    using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
    using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource;
    using Calretec.ExpertEstimation.Interfaces;
    using System;
    using System.Diagnostics.CodeAnalysis;

    [SuppressMessage("Design", "CA1044:Properties should not be write only", Justification = "<Pending>")]
    public abstract class ResourceUsageNodeBaseModel : IAmAResourceUsageTreeNode
    {
        protected ResourceUsageNodeBaseModel(Guid parentNodeId, Guid entityId, decimal targetResourceRate, string nodeName, string nodeDescription, UsageTreeNodeType nodeType, string parentNodeName = "", decimal? nodeQuantity = null, int? lineNumber = null, int? parentLineNumber = null)
        {
            ParentId = parentNodeId;
            EntityId = entityId;
            TargetResourceRate = targetResourceRate;
            Name = nodeName;
            Description = nodeDescription;
            ParentNodeName = parentNodeName;
            NodeQuantity = nodeQuantity;
            // The running total starts from the node's own quantity, so a node with no quantity
            // starts at null, not zero.
            CumulativeTotalQuantity = nodeQuantity;
            LineNumber = lineNumber;
            NodeType = nodeType;
            ParentLineNumber = parentLineNumber;
        }

        public UsageTreeNodeType NodeType { get; }
        public Guid ParentId { get; set; }

        public Guid EntityId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public int? LineNumber { get; set; }

        public int? ParentLineNumber { get; set; }

        public decimal TargetResourceRate { get; set; }

        public decimal? NodeQuantity { get; set; }

        public decimal? CumulativeTotalQuantity { get; private set; }

        /// <summary>
        /// True only when this node has its own quantity; quantities added through
        /// AccumulateQuantity do not change it.
        /// </summary>
        public bool HasUsage => NodeQuantity != null;

        public bool HasAssignment { get; protected set; }

        public string ParentNodeName { get; set; }

        /// <summary>
        /// A null quantity is ignored, and a null total is replaced rather than added to, so null
        /// never spreads into the sum. For example, starting from null, adding 2 and then 3 gives
        /// 5; adding null afterwards leaves 5.
        /// </summary>
        public void AccumulateQuantity(decimal? quantity)
        {
            if (quantity == null)
            {
                return;
            }
            if (CumulativeTotalQuantity == null)
            {
                CumulativeTotalQuantity = quantity;
                return;
            }

            CumulativeTotalQuantity += quantity;
        }

        /// <summary>
        /// A new Guid is made when the node is created, so building the same entity twice gives two
        /// different Ids.
        /// </summary>
        public Guid Id { get; } = Guid.NewGuid();
    }
}
