/*
 * Declares removal of spreadsheet links for a project and one spreadsheet id.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IManagedDefineLinksUpdateDomainService
    {
        void RemoveSpreadsheetLinks(Guid projectId, Guid spreadsheetId);
    }
}
