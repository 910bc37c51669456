namespace Storage
{
    /// <summary>
    /// Chooses the connection keyword written into the connection string.
    /// </summary>
    public enum LiteDbConnectionMode
    {
        Direct,
        Shared,
        /// <summary>
        /// One process holds the file alone; LiteDB 5 does this in its direct mode.
        /// </summary>
        Exclusive
    }
}
