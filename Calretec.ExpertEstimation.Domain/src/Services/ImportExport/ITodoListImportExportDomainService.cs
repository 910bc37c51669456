using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.ImportExport.Model;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Provides services for import/export of todo lists.
    /// </summary>
    public interface ITodoListImportExportDomainService : IImportAndExport
    {
        /// <summary>
        /// Exports todo lists.
        /// </summary>
        TodoListExportModel Export(Guid projectId);

        /// <summary>
        /// Imports todo lists.
        /// </summary>
        void Import(IProjectImportContext importContext);
    }
}
