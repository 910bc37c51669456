using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.ImportExport.Model;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Provides services for importing/exporting project notes.
    /// </summary>
    public interface IProjectNoteImportExportDomainService : IImportAndExport
    {
        /// <summary>
        /// Imports project notes.
        /// </summary>
        void Import(IProjectImportContext importContext);

        /// <summary>
        /// Exports project notes.
        /// </summary>
        ProjectNoteExportModel Export(Guid projectId);
    }
}
