namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    /// <summary>
    /// Marker type of this assembly: callers use typeof(IAmDomainProject).Assembly to reach the domain
    /// project's types.
    /// </summary>
    public interface IAmDomainProject
    {
    }
}
