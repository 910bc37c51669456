/*
 * Declares deletion of spreadsheet attachments in a project, as described by a request object.
 */
using Calretec.ExpertEstimation.WebServices.ProjectAttachments;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion;

public interface IProjectAttachmentDeletionDomainService
{
    DeleteSpreadsheetsResponse DeleteSpreadsheets(Guid projectId, DeleteSpreadsheetsRequest request);
}
