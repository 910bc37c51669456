/*
 * Builds matrix item trees for a target item in one of two modes, usages or assignments; each
 * returns a collection of tree node models.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.MatrixItem;

public interface IMatrixItemUsageTreeBuilder
{
    ICollection<TreeNodeModel<IAmAMatrixItemUsageTreeNode>> ExecuteForUsage(MatrixItemDataModel targetMatrixItem);

    ICollection<TreeNodeModel<IAmAMatrixItemUsageTreeNode>> ExecuteForAssignments(MatrixItemDataModel targetMatrixItem);
}
