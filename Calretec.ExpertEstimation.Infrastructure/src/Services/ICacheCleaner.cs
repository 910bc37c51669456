namespace Calretec.ExpertEstimation.Infrastructure.Services
{
    /// <summary>
    /// Cleans the cache of stale and no longer required objects.
    /// </summary>
    public interface ICacheCleaner
    {
        /// <summary>
        /// Cleans the cache.
        /// </summary>
        /// <returns>A boolean indicating whether the cache was cleaned successfully</returns>
        bool CleanUnused();
    }
}
