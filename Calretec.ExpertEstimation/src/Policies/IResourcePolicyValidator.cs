namespace Calretec.ExpertEstimation.Policies
{
    /// <summary>
    /// Validates a resource against the policies of its project.
    /// </summary>
    public interface IResourcePolicyValidator : IPolicyValidator
    {
    }
}
