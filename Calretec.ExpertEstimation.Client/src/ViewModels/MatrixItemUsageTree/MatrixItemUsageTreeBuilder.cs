/*
 * Builds a tree for one matrix item: a single root node for the target item, with one child node
 * from each injected processor of the requested kind. ExecuteForUsage and ExecuteForAssignments
 * differ only in which processor interface is matched and which processor method is called. Each
 * call creates a fresh tree and a fresh context from the factory, and every matching processor in
 * that call shares them. Processors run in the order the injected sequence yields them. A child is
 * kept only if it has children of its own, and each kept child's cumulative quantity is added to
 * the root.
 */
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.MatrixItem;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices.MatrixItemUsages;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices;
using Calretec.ExpertEstimation.Helpers;

namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixItemUsageTree
{
    public sealed class MatrixItemUsageTreeBuilder : IMatrixItemUsageTreeBuilder
    {
        private readonly MatrixItemUsageTreeContext.Factory _matrixItemUsageTreeFactory;
        /// <summary>
        /// Holds processors of every kind; BuildTreeContents filters them by type on each call.
        /// </summary>
        private readonly IEnumerable<IMatrixTreeTopLevelNodeProcessor> _matrixTreeTopLevelNodeProcessors;

        public MatrixItemUsageTreeBuilder(MatrixItemUsageTreeContext.Factory matrixItemUsageTreeFactory, IEnumerable<IMatrixTreeTopLevelNodeProcessor> matrixTreeTopLevelNodeProcessors)
        {
            _matrixItemUsageTreeFactory = matrixItemUsageTreeFactory;
            _matrixTreeTopLevelNodeProcessors = matrixTreeTopLevelNodeProcessors;
        }

        public ICollection<TreeNodeModel<IAmAMatrixItemUsageTreeNode>> ExecuteForUsage(MatrixItemDataModel targetMatrixItem)
        { 
            return ExecuteInternal<IMatrixUsageTopLevelNodeProcessor>(targetMatrixItem, (processor, context, id) => processor.GetUsages(context, id));
        }

        public ICollection<TreeNodeModel<IAmAMatrixItemUsageTreeNode>> ExecuteForAssignments(MatrixItemDataModel targetMatrixItem)
        {
            return ExecuteInternal<IMatrixAssignmentTopLevelNodeProcessor>(targetMatrixItem, (processor, context, id) => processor.GetAssignments(context, id));
        }

        /// <summary>
        /// The returned collection is the tree's top-level list, which holds just the root node.
        /// </summary>
        private ICollection<TreeNodeModel<IAmAMatrixItemUsageTreeNode>> ExecuteInternal<TProcessor>(MatrixItemDataModel targetMatrixItem, Func<TProcessor, MatrixItemUsageTreeContext, Guid, TreeNodeModel<IAmAMatrixItemUsageTreeNode>> createNode) where TProcessor: class, IMatrixTreeTopLevelNodeProcessor
        {
            // Validation happens before the tree or context is created, so null input throws
            // without calling the factory.
            CheckArguments(targetMatrixItem, createNode);
            var tree = new TreeDataStructure<IAmAMatrixItemUsageTreeNode>();
            var context = CreateContext(targetMatrixItem);
            // The root has to exist before the processors run, because each processor is passed
            // the root model's Id.
            var matrixRootNode = CreateRootNodeInTree(tree, targetMatrixItem);
            BuildTreeContents<TProcessor>(processor =>
            {
                var childNode = createNode(processor, context, matrixRootNode.Model.Id);
                // An empty child is dropped entirely, so it neither appears in the tree nor adds
                // to the root's quantity.
                if (childNode.ChildNodes.IsNullOrEmpty())
                    return;
                matrixRootNode.ChildNodes.Add(childNode);
                // For example, kept children with cumulative totals 3 and 5 make the root
                // accumulate 3 and then 5.
                matrixRootNode.Model.AccumulateQuantity(childNode.Model.CumulativeTotalQuantity);
            });
            return tree.ChildNodes;
        }

        private void CheckArguments(MatrixItemDataModel targetMatrixItem, object createNode)
        {
            if (targetMatrixItem == null)
                throw new ArgumentNullException(nameof(targetMatrixItem));
            if (createNode == null)
                throw new ArgumentNullException(nameof(createNode));
        }

        private MatrixItemUsageTreeContext CreateContext(MatrixItemDataModel targetMatrixItem)
        {
            return _matrixItemUsageTreeFactory(targetMatrixItem);
        }

        private TreeNodeModel<IAmAMatrixItemUsageTreeNode> CreateRootNodeInTree(TreeDataStructure<IAmAMatrixItemUsageTreeNode> tree, MatrixItemDataModel targetMatrixItem)
        {
            var matrixRootNodeModel = new TargetMatrixItemNodeModel(Guid.Empty, targetMatrixItem.Id, targetMatrixItem.MatrixItemName, targetMatrixItem.EstimatedRate);
            var matrixRootNode = new TreeNodeModel<IAmAMatrixItemUsageTreeNode>(matrixRootNodeModel);
            tree.ChildNodes.Add(matrixRootNode);
            return matrixRootNode;
        }

        private void BuildTreeContents<TProcessor>(Action<TProcessor> actionToPerform) where TProcessor: class, IMatrixTreeTopLevelNodeProcessor
        {
            foreach (var processor in _matrixTreeTopLevelNodeProcessors)
            {
                // Processors that do not implement TProcessor are skipped, and a null action makes
                // the loop do nothing.
                if (!(processor is TProcessor matrixUsageProcessor) || actionToPerform == null)
                    continue;
                actionToPerform(matrixUsageProcessor);
            }
        }
    }
}
