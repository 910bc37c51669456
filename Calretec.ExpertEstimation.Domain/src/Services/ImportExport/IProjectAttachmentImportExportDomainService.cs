using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.ImportExport.Model;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Provides services for importing/exporting project attachments.
    /// </summary>
    public interface IProjectAttachmentImportExportDomainService : IImportAndExport
    {
        /// <summary>
        /// Exports a project with attachments.
        /// </summary>
        ProjectAttachmentExportModel[] ExportWithAttachments(Guid projectId);

        /// <summary>
        /// Imports project attachments.
        /// </summary>
        void Import(IProjectImportContext importContext);
    }
}
