/*
 * Substitutes whole spreadsheets by id, or named cells grouped by spreadsheet id.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.HelperServices.Spreadsheets
{
    public interface ISpreadsheetSubstitutionService : IHelperService
    {
        void SubstituteSpreadsheets(Guid[] spreadsheetIdsBeingReplaced);
        void SubstituteNamedCells(Dictionary<Guid, string[]> namedCellsBySpreadsheetId);
    }
}
