namespace Calretec.ExpertEstimation.Interfaces
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Reference user defined columns interface.
    /// </summary>
    public interface IReferenceUserDefinedColumns
    {
        /// <summary>
        /// Gets the user column definition value by user column definition id.
        /// </summary>
        Dictionary<Guid, string> UserColumnValues { get; }
    }
}
