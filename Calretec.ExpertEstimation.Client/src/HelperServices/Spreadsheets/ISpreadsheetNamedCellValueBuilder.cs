/*
 * Returns a column value string for one named cell of one spreadsheet.
 */
using System;

namespace Calretec.ExpertEstimation.Client.HelperServices.Spreadsheets
{
    public interface ISpreadsheetNamedCellValueBuilder : IHelperService
    {
        string GetNamedCellColumnValue(Guid spreadsheetId, string namedCell);
    }
}
