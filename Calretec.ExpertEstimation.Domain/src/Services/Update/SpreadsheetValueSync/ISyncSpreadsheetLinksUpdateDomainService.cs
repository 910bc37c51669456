/*
 * Declares the entry point that syncs elements linked to spreadsheets, taking a
 * RequestBase-wrapped request.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Spreadsheets;

namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetValueSync
{
    public interface ISyncSpreadsheetLinksUpdateDomainService
    {
        SyncElementsLinkedToSpreadsheetsResponse SyncElementsLinkedToSpreadsheets(RequestBase<SyncElementsLinkedToSpreadsheetsRequest> request);
    }
}
