namespace Calretec.ExpertEstimation.Interfaces
{
    using System;

    /// <summary>
    /// Record created interface.
    /// </summary>
    public interface IRecordCreation
    {
        /// <summary>
        /// Gets the created data and time.
        /// </summary>
        DateTimeOffset Created { get; }

        /// <summary>
        /// Gets the username of the person who created the record.
        /// </summary>
        string CreatedBy { get; }
    }
}
