/*
 * Combines the three spreadsheet substitution operations: whole spreadsheets, specific elements
 * and named cells. Each takes a RequestBase-wrapped request and returns a
 * SubstituteSpreadsheetResponse.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Spreadsheets;

namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetSubstitution
{
    public interface ISpreadsheetLinkUpdateDomainService
    {
        SubstituteSpreadsheetResponse SubstituteSpreadsheets(RequestBase<SubstituteSpreadsheetRequest> request);

        SubstituteSpreadsheetResponse SubstituteSpreadsheetOnSpecificElements(RequestBase<SubstituteSpreadsheetsForSpecificElementsRequest> request);

        SubstituteSpreadsheetResponse SubstituteNamedCells(RequestBase<SubstituteNamedCellsRequest> request);
    }
}
