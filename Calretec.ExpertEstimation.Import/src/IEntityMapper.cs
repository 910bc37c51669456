namespace Calretec.ExpertEstimation.Import
{
    public interface IEntityMapper
    {
        /// <summary>
        /// Set to true to map deleted items. User must check for these items after mapping and delete manually.
        /// Flag must be set before any mapping calls.
        /// </summary>
        bool MapDeleted { get; set; }

        /// <summary>
        /// Maps the whole database.
        /// </summary>
        /// <typeparam name="T">type of destination. Must have a default constructor</typeparam>
        /// <returns></returns>
        T[] MapAll<T>() where T : new();
    }
}
