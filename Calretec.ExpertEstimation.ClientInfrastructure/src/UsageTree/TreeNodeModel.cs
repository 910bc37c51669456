namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree
{
    /// <summary>
    /// One node of a usage tree: its model and the nodes beneath it.
    /// </summary>
    public class TreeNodeModel<T>
    {
        public TreeNodeModel(T model)
        {
            Model = model;
        }

        public T Model { get; }

        public List<TreeNodeModel<T>> ChildNodes { get; } = new List<TreeNodeModel<T>>();
    }

    /// <summary>
    /// The top of a usage tree: the list of its root nodes.
    /// </summary>
    public class TreeDataStructure<T>
    {
        public List<TreeNodeModel<T>> ChildNodes { get; } = new List<TreeNodeModel<T>>();
    }
}
