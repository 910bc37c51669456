namespace Calretec.ExpertEstimation.ClientInfrastructure
{
    /// <summary>
    /// Marks the client infrastructure assembly, so the client's modules can scan it
    /// (typeof(IAmClientInfrastructureProject).Assembly).
    /// </summary>
    public interface IAmClientInfrastructureProject
    {
    }
}
