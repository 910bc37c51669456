using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using System.Collections.Generic;
using System;
using System.IO;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Provides services for importing/exporting of entire projects.
    /// </summary>
    public interface IImportExportDomainService
    {
        /// <summary>
        /// Exports a project to a stream.
        /// </summary>
        string ExportToStream(Stream stream, Guid projectId, Guid? userId, bool includeProjectId, bool withAttachments, bool withProjectSavePoints);
        
        /// <summary>
        /// Exports a project.  Project must be Imported or  Draft status.
        /// </summary>
        ProjectExportModel Export(
            Guid projectId, 
            Guid? userId, 
            bool withAttachments, 
            bool withProjectSavePoints,
            bool exportWithEffectivePrivileges = false);

        /// <summary>
        /// Imports a project.
        /// </summary>
        /// <param name="model">Export model from export or from file</param>
        /// <param name="userId">Uer id performing the import (might be null)</param>
        /// <param name="warnings">List of wanings issued if import succeeded</param>
        /// <param name="folderId">Folder id to import project into</param>
        Project Import(ProjectExportModel model, Guid? userId, List<string> warnings, Guid? folderId = null, string password = null);
        
        /// <summary>
        /// Imports a project from archive.
        /// </summary>
        /// <param name="model">Archived project build from archived project setnode</param>
        /// <param name="warnings">List of wanings issued if import succeeded</param>
        Project ImportFromArchive(ProjectExportModel model, List<string> warnings);
    }
}
