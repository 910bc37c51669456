/*
 * Declares named cell substitution alone, with the same signature as the matching member of
 * ISpreadsheetLinkUpdateDomainService.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Spreadsheets;

namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetSubstitution
{
    public interface ISubstituteNamedCellsUpdateDomainService
    {
        SubstituteSpreadsheetResponse SubstituteNamedCells(RequestBase<SubstituteNamedCellsRequest> request);
    }
}
