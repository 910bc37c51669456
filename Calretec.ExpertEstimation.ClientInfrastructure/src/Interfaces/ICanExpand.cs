namespace Calretec.ExpertEstimation.ClientInfrastructure
{
    /// <summary>
    /// A tree row whose expanded state the tree view keeps in step with its node.
    /// </summary>
    public interface ICanExpand
    {
        bool IsExpanded { get; set; }
    }
}
