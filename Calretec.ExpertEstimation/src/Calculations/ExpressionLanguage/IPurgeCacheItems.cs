namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage
{
    /// <summary>
    /// Cache maintenance shared by the parser and formula factory.
    /// </summary>
    public interface IPurgeCacheItems
    {
        /// <summary>
        /// Purge cached items which are due, and return how many items were purged. Also updates the most recent cache count statistic.
        /// </summary>
        /// <returns>The number of items que for purging, or purged. </returns>
        int PurgeExpiredCacheItems();
        /// <summary>
        /// Current number of cached items.
        /// </summary>
        int GetCurrentCacheCount();
    }
}
