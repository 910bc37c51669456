using System;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Provides services for importing/exporting matrices.
    /// </summary>
    public interface IMatrixImportExportDomainService : IImportAndExport
    {
        /// <summary>
        /// Exports project matrices.
        /// </summary>
        MatrixExportModel[] Export(Guid projectId, bool withSpreadsheetLinks);

        /// <summary>
        /// Imports project matrices.
        /// </summary>
        void Import(IProjectImportContext importContext);
    }
}
