namespace Calretec.ExpertEstimation.Interfaces
{
    /// <summary>
    /// Security settings for a node. SetIsInherited switches between using the parent's permissions
    /// and using the node's own.
    /// </summary>
    public interface INodeSecurityConfiguration : ISecurityConfiguration, IShard
    {
        bool IsContainerNode { get; }

        /// <summary>
        /// Returns true if the permissions are the same as the immediate parent
        /// </summary>
        bool IsInherited { get; }

        void SetIsInherited(bool isInherited);
    }
}
