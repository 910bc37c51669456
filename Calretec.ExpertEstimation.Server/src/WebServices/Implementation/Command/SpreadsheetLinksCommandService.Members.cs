/*
 * Declares the two readonly domain-service fields of SpreadsheetLinksCommandService. One updates
 * spreadsheet links and the other syncs them, and only a constructor can assign them.
 */
using Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetSubstitution;
using Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetValueSync;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    partial class SpreadsheetLinksCommandService
    {
        private readonly ISpreadsheetLinkUpdateDomainService _spreadsheetLinkUpdateDomainService;
        private readonly ISyncSpreadsheetLinksUpdateDomainService _syncSpreadsheetLinksUpdateDomainService;
    }
}
