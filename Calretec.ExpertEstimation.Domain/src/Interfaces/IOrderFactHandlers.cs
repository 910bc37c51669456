namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    /// <summary>
    /// Lets a ProjectBeingCreated handler say when it runs: the fact broker runs lower orders
    /// first, and handlers without this interface count as order 0.
    /// </summary>
    public interface IOrderFactHandlers
    {
        int HandleOrder { get; }
    }
}
