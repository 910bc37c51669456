namespace Calretec.ExpertEstimation.Infrastructure
{
    /// <summary>
    /// Contract for low-level ESENT operations.
    /// </summary>
    public interface IEsentOperations
    {
        /// <summary>
        /// Compacts the specified database to a given destination.
        /// </summary>
        /// <param name="sourceDatabase">Database to compact.</param>
        /// <param name="destinationDatabase">Destination to compact to.</param>
        /// <returns>True if compaction succeeded; false otherwise.</returns>
        bool Compact(string sourceDatabase, string destinationDatabase);

        /// <summary>
        /// Repairs a given database.
        /// </summary>
        /// <param name="sourceDatabase">Database to repair.</param>
        /// <returns>True if repair succeeded; false otherwise.</returns>
        bool Recover(string sourceDatabase);
    }
}
