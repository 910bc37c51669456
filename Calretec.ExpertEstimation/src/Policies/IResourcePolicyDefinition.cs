namespace Calretec.ExpertEstimation.Policies
{
    /// <summary>
    /// A policy that resources of a project can be checked against.
    /// </summary>
    public interface IResourcePolicyDefinition : IPolicyDefinition
    {
    }
}
