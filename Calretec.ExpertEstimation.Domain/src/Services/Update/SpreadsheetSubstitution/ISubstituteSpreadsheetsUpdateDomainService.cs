/*
 * Declares whole spreadsheet substitution alone, with the same signature as in the combined link
 * interface.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Spreadsheets;

namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetSubstitution
{
    public interface ISubstituteSpreadsheetsUpdateDomainService
    {
        SubstituteSpreadsheetResponse SubstituteSpreadsheets(RequestBase<SubstituteSpreadsheetRequest> request);
    }
}
