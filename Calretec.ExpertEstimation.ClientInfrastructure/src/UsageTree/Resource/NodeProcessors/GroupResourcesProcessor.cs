/*
 * Builds the top-level group resources node for the assignment tree by running each group-type
 * resource in the context through the group resource processor and placing the non-null results
 * beneath it. The node's quantity is the running sum of its children's cumulative totals. It is
 * returned even when no group produced a child.
 */
using System;
using System.Linq;

using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors
{
    /// <summary>
    /// Processing of the top level Group Resources node for resource usage trees.
    /// </summary>
    public class GroupResourcesProcessor : IResourceAssigmentTopLevelNodeProcessor, IResourceTreeTopLevelNodeProcessor
    {
        private readonly IGroupResourceProcessor _groupResourceProcessor;

        public GroupResourcesProcessor(IGroupResourceProcessor groupResourceProcessor)
        {
            _groupResourceProcessor = groupResourceProcessor;
        }

        public TreeNodeModel<IAmAResourceUsageTreeNode> GetAssignments(IResourceUsageTreeContext context, Guid parentId)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            var groupResourcesViewModel = new TreeNodeModel<IAmAResourceUsageTreeNode>(
                new GroupResourcesNodeModel(parentId, context.TargetResourceRate));

            foreach (var groupResource in context.ResourcesById.Values.Where(r => r.ResourceType == ResourceType.Group))
            {
                // Quantities are requested only for groups whose UseInProject has a value. The
                // child's parent id is this node's Id, so the parent node has to be created before
                // the loop.
                var childViewModel = _groupResourceProcessor.GetAssigments(context, groupResourcesViewModel.Model.Id,
                        groupResource, groupResource.UseInProject.HasValue);

                if (childViewModel != null)
                {
                    groupResourcesViewModel.ChildNodes.Add(childViewModel);
                    groupResourcesViewModel.Model.AccumulateQuantity(childViewModel.Model.CumulativeTotalQuantity);
                }
            }
            return groupResourcesViewModel;
        }
    }
}
