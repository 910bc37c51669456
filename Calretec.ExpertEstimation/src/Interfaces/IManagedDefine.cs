/*
 * Define tied to a spreadsheet named reference, with an order number and a decimal value.
 * UpdateValue changes only the value; the two Update overloads change the name and description,
 * and the longer one also changes the spreadsheet link and references.
 */
using Calretec.ExpertEstimation.Dtos.Spreadsheets;
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IManagedDefine : IGetPersisted
    {
        int OrderNumber { get; }
        string Name { get; }
        string Description { get; }
        decimal Value { get; }
        Guid SpreadsheetId { get; }
        string SpreadsheetNamedReference { get; }
        string TokenisedSpreadsheetNamedReference { get; }
        string Reference { get; }
        void UpdateValue(decimal value);
        void Update(string name, string description);

        void Update(string name, string description, string spreadsheetNamedReference,
            string tokenisedSpreadsheetNamedReference, string reference, Guid spreadsheetId);
    }
}
