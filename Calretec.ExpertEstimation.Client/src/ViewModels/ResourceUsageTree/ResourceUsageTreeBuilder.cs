using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceUsageTree
{
    public sealed class ResourceUsageTreeBuilder : IResourceUsageTreeBuilder
    {
        private readonly ResourceUsageTreeContext.Factory _resourceUsageTreeContextFactory;
        private readonly IEnumerable<IResourceTreeTopLevelNodeProcessor> _resourceTreeTopLevelNodeProcessors;

        public ResourceUsageTreeBuilder(ResourceUsageTreeContext.Factory resourceUsageTreeContextFactory, IEnumerable<IResourceTreeTopLevelNodeProcessor> resourceTreeTopLevelNodeProcessors)
        {
            _resourceUsageTreeContextFactory = resourceUsageTreeContextFactory;
            _resourceTreeTopLevelNodeProcessors = resourceTreeTopLevelNodeProcessors;
        }

        /// <summary>
        /// Usage and assignment trees share one build path and differ only in the processor type
        /// and the method called on it. Both hang their branches under the one node of the target
        /// resource in the tree, so a resource built for usages and then for assignments is still
        /// one node.
        /// </summary>
        public void ExecuteForUsage(TreeDataStructure<IAmAResourceUsageTreeNode> tree, ResourceModel targetResource)
        {
            ExecuteInternal<IResourceUsageTopLevelNodeProcessor>(tree, targetResource, (processor, context, id) => processor.GetUsages(context, id), true);
        }

        /// <summary>
        /// Assignments show where the resource is assigned; their quantities repeat the usages
        /// (a line using the resource is also assigned to it), so they are not added to the
        /// resource's total.
        /// </summary>
        public void ExecuteForAssignments(TreeDataStructure<IAmAResourceUsageTreeNode> tree, ResourceModel targetResource)
        {
            ExecuteInternal<IResourceAssigmentTopLevelNodeProcessor>(tree, targetResource, (processor, context, id) => processor.GetAssignments(context, id), false);
        }

        private void ExecuteInternal<TProcessor>(TreeDataStructure<IAmAResourceUsageTreeNode> tree, ResourceModel targetResource,
            Func<TProcessor, ResourceUsageTreeContext, Guid, TreeNodeModel<IAmAResourceUsageTreeNode>> createNode, bool accumulateIntoResourceNode)
            where TProcessor : class, IResourceTreeTopLevelNodeProcessor
        {
            // Checked before anything is built, so a null argument throws ArgumentNullException
            // without a partial tree.
            CheckArguments(tree, targetResource, createNode);
            var context = CreateContext(targetResource);
            var resourceRootNode = GetOrCreateRootNodeInTree(tree, targetResource);
            BuildTreeContents<TProcessor>(processor =>
            {
                var childNode = createNode(processor, context, resourceRootNode.Model.Id);
                // A processor whose node has no children is left out of the tree and adds nothing
                // to the resource quantity.
                if (childNode == null || childNode.ChildNodes.IsNullOrEmpty())
                    return;
                resourceRootNode.ChildNodes.Add(childNode);
                if (accumulateIntoResourceNode)
                    resourceRootNode.Model.AccumulateQuantity(childNode.Model.CumulativeTotalQuantity);
            });
        }

        private void CheckArguments(TreeDataStructure<IAmAResourceUsageTreeNode> tree, ResourceModel targetResource, object createNode)
        {
            if (tree == null)
                throw new ArgumentNullException(nameof(tree));
            if (targetResource == null)
                throw new ArgumentNullException(nameof(targetResource));
            if (createNode == null)
                throw new ArgumentNullException(nameof(createNode));
        }

        private ResourceUsageTreeContext CreateContext(ResourceModel targetResource)
        {
            return _resourceUsageTreeContextFactory(targetResource);
        }

        private TreeNodeModel<IAmAResourceUsageTreeNode> GetOrCreateRootNodeInTree(TreeDataStructure<IAmAResourceUsageTreeNode> tree, ResourceModel targetResource)
        {
            var resourceRootNode = tree.ChildNodes.FirstOrDefault(n => n.Model.NodeType == UsageTreeNodeType.Resource && n.Model.EntityId == targetResource.Id);
            if (resourceRootNode != null)
                return resourceRootNode;

            var resourceRootNodeModel = new TargetResourceNodeModel(targetResource.Id, targetResource.CalculatedRate, targetResource.Name, targetResource.Description);
            resourceRootNode = new TreeNodeModel<IAmAResourceUsageTreeNode>(resourceRootNodeModel);
            tree.ChildNodes.Add(resourceRootNode);
            return resourceRootNode;
        }

        private void BuildTreeContents<TProcessor>(Action<TProcessor> actionToPerform) where TProcessor : class, IResourceTreeTopLevelNodeProcessor
        {
            foreach (var processor in _resourceTreeTopLevelNodeProcessors)
            {
                // Processors of both kinds share one list, and only those implementing TProcessor
                // take part in a given build.
                if (!(processor is TProcessor resourceTreeProcessor) || actionToPerform == null)
                    continue;
                actionToPerform(resourceTreeProcessor);
            }
        }
    }
}
