/*
 * Declares attachment edits for a project, each taking a project id and one request object:
 * spreadsheet updates, syncing spreadsheet defines, creating linked global defines from them,
 * comments and the setting for importing numeric named cells.
 */
using System;
using Calretec.ExpertEstimation.WebServices.ProjectAttachments;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IProjectAttachmentUpdateDomainService
    {
        UpdateSpreadsheetSaveResponse UpdateSpreadsheet(Guid projectId, UpdateSpreadsheetRequest request);
        /// <summary>
        /// Returns the same SyncSpreadsheetDefinesResponse type as AddSpreadsheetDefines in the
        /// global defines service.
        /// </summary>
        SyncSpreadsheetDefinesResponse SyncSpreadsheetDefines(Guid projectId, SyncSpreadsheetDefinesRequest request);
        CreateLinkedGlobalDefinesFromSpreadsheetDefinesResponse CreateLinkedGlobalDefinesFromSpreadsheetDefines(Guid projectId, CreateLinkedGlobalDefinesFromSpreadsheetDefinesRequest request);
        UpdateAttachmentCommentsResponse UpdateAttachmentComments(Guid projectId, UpdateAttachmentCommentsRequest request);
        UpdateAttachmentUpdateImportNumericNamedCellsOnlyResponse UpdateAttachmentImportNumericNamedCellsOnly(Guid projectId, UpdateAttachmentShowNumericNamedCellsRequest request);
    }
}
