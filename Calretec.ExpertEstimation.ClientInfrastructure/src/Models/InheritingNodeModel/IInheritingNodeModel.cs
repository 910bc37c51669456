using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.InheritingNodeModel
{
    /// <summary>
    /// Tells whether a node in the inheritance tree is a category or a resource.
    /// </summary>
    public enum InheritingNodeModelType
    {
        ResourceCategory,
        Resource,
        /// <summary>
        /// A folder node of a tree that also holds by-level nodes; folders sort above them.
        /// </summary>
        Folder,
        ByLevel
    }

    /// <summary>
    /// A node that takes values from its parent in a category and resource tree.
    /// </summary>
    public interface IInheritingNodeModel : IIdentifiable, IHaveAParent
    {
        InheritingNodeModelType Type { get; }
    }
}
