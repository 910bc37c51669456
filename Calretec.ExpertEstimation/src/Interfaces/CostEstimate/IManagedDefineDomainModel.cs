/*
 * A managed define is an ordered, named decimal value tied to a spreadsheet id and a named
 * reference.
 */
using System;

namespace Calretec.ExpertEstimation.Interfaces.CostEstimate
{
    public interface IManagedDefineDomainModel
    {
        int OrderNumber { get; }
        string Name { get; }
        string Description { get; }
        decimal Value { get; }
        Guid SpreadsheetId { get; }
        string SpreadsheetNamedReference { get; }
        string TokenisedSpreadsheetNamedReference { get; }
        string Reference { get; }

        /// <summary>
        /// Only the spreadsheet link, the named reference and the value can change through this
        /// contract.
        /// </summary>
        void UpdateSpreadsheetId(Guid spreadsheetId);
        void UpdateSpreadsheetNamedReference(string spreadsheetNamedReference);
        void UpdateValue(decimal value);
    }
}
