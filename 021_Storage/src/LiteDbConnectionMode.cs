namespace Storage
{
    /// <summary>
    /// Chooses the connection keyword written into the connection string.
    /// </summary>
    public enum LiteDbConnectionMode
    {
        Direct,
        Shared
    }
}
