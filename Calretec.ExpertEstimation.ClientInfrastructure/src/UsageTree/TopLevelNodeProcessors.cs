namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors
{
    /// <summary>
    /// A processor that adds one top-level branch (schedules, group resources, matrices, ...) to
    /// a resource usage or assignment tree.
    /// </summary>
    public interface IResourceTreeTopLevelNodeProcessor
    {
    }
}

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.MatrixItem
{
    /// <summary>
    /// A processor that adds one top-level branch to a matrix item usage or assignment tree.
    /// </summary>
    public interface IMatrixTreeTopLevelNodeProcessor
    {
    }
}
