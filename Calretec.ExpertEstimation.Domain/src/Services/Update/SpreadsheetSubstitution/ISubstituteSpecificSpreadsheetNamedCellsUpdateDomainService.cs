/*
 * Declares spreadsheet substitution limited to specific elements. It matches the combined link
 * interface's member, except that the parameter is named req.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Spreadsheets;

namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetSubstitution
{
    public interface ISubstituteSpecificSpreadsheetNamedCellsUpdateDomainService
    {
        SubstituteSpreadsheetResponse SubstituteSpreadsheetOnSpecificElements(RequestBase<SubstituteSpreadsheetsForSpecificElementsRequest> req);
    }
}
