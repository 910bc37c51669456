namespace Calretec.ExpertEstimation.Interfaces
{
    using System.Collections.Generic;

    /// <summary>
    /// Spreadsheet with named cells interface.
    /// </summary>
    public interface ISpreadsheetWithNamedCells : IIdentifiable
    {
        /// <summary>
        /// Gets the collection of named cells belonging with their id.
        /// </summary>
        Dictionary<string, decimal> NamedCells { get; }
    }
}
