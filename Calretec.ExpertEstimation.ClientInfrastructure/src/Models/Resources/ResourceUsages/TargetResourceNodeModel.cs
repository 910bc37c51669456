/*
 * Builds the root node for the resource whose usage is shown: its ParentId is Guid.Empty, and its
 * EntityId is the resource id.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages
{
    using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
    using System;

    public class TargetResourceNodeModel : ResourceUsageNodeBaseModel
    {
        public TargetResourceNodeModel(Guid resourceId, decimal targetResourceRate, string resourceName, string resourceDescription) : base(Guid.Empty, resourceId, targetResourceRate, resourceName, resourceDescription, UsageTreeNodeType.Resource) { }     
    }
}
