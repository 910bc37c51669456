namespace Calretec.ExpertEstimation
{
    /// <summary>
    /// Marker type of this assembly: callers use typeof(IAmCoreProject).Assembly to reach the core
    /// project's types.
    /// </summary>
    public interface IAmCoreProject
    {
    }
}
