/*
 * Creates a spreadsheet attachment in a project from an upload request and returns the save
 * response.
 */
using System;

using Calretec.ExpertEstimation.WebServices.ProjectAttachments;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface IProjectAttachmentCreationDomainService
    {
        AddSpreadsheetSaveResponse CreateSpreadsheet(Guid projectId, UploadSpreadsheetRequest name);
    }
}
