namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    /// <summary>
    /// <para>
    /// A system aggregate is stored in its own table in EEM and has its schema stored on disk (as opposed to being reflected).
    /// </para>
    /// <para>
    /// For a complete guide on database interaction read the <a href="file:///c:/Code/EEM/ExpertEstimation.NET/Documentation/Database.htm">database guide</a>.
    /// </para>
    /// </summary>
    public interface ISystemAggregate
    {
        /// <summary>
        /// The schema version stored with the aggregate. It is read back from disk, not reflected
        /// from the type, so it must be raised whenever the stored shape changes.
        /// </summary>
        int SchemaVersion { get; set; }
    }
}
