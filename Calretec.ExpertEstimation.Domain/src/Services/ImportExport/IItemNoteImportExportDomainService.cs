using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.ImportExport.Model;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Provides services for importing/exporting item notes.
    /// </summary>
    public interface IItemNoteImportExportDomainService : IImportAndExport
    {
        /// <summary>
        /// Exports a project's item notes.
        /// </summary>
        ItemNotesExportModel Export(Guid projectId);

        /// <summary>
        /// Imports a project's item notes.
        /// </summary>
        void Import(IProjectImportContext importContext);
    }
}
