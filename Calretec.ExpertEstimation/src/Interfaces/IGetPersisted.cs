namespace Calretec.ExpertEstimation.Interfaces
{
    /// <summary>
    /// Marks an object whose state is persisted and read back from the store.
    /// </summary>
    public interface IGetPersisted
    {
    }
}
