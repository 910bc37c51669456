/*
 * Exposes the steps for exporting a project as a JobpacExportModel. Callers can read the export
 * options, validate the project against a JobpacExportValidationDto, or build the model in memory
 * with ExportProjectInternal. ExportProject runs the full export to a file path on a named server
 * with a password.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ImportExport.Jobpac;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;

namespace Calretec.ExpertEstimation.Domain.Services.JobpacExport
{
    public interface IJobpacExportDomainService
    {
        GetJobpacExportOptionsResponse GetJobpacExportOptions(Guid projectId);
        ValidateProjectForExportToJobpacResponse ValidateProjectForExport(Guid id, JobpacExportValidationDto validationDto);
        JobpacExportModel ExportProjectInternal(Guid projectId, Guid? codeSetId, Dictionary<Guid, string> typeCategoryMapping);
        JobpacExportResponse ExportProject(Guid projectId, Guid? codeSetId, Dictionary<Guid, string> convertOtherResourceTypeTo, string exportFilePath, string serverName, string password);
    }
}
