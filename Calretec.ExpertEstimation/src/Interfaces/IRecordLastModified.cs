namespace Calretec.ExpertEstimation.Interfaces
{
    using System;

    /// <summary>
    /// Last modified record interface.
    /// </summary>
    public interface IRecordLastModified
    {
        /// <summary>
        /// Gets the modified date and time of the last change.
        /// </summary>
        DateTimeOffset? Modified { get; }

        /// <summary>
        /// Gets the username of the last person to change the record.
        /// </summary>
        string ModifiedBy { get; }
    }
}
