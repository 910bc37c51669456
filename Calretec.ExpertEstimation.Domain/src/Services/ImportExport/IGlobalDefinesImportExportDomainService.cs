using System;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Provides services for importing/exporting global define lists.
    /// </summary>
    public interface IGlobalDefinesImportExportDomainService : IImportAndExport
    {
        /// <summary>
        /// Exports project's global defines.
        /// </summary>
        GlobalDefineListExportModel Export(Guid projectId, bool withSpreadsheetLinks);

        /// <summary>
        /// Imports project global defines.
        /// </summary>
        void Import(IProjectImportContext importContext);
    }
}
