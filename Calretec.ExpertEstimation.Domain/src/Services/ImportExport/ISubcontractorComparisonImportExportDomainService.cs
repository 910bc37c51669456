using System;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Provides services for importing/exporting subcontractor comparisons.
    /// </summary>
    public interface ISubcontractorComparisonImportExportDomainService : IImportAndExport
    {
        /// <summary>
        /// Exports subcontractor comparisons.
        /// </summary>
        SubcontractorComparisonExportModel[] Export(Guid projectId, bool withSpreadsheetLinks);

        /// <summary>
        /// Imports subcontractor comparisons.
        /// </summary>
        void Import(IProjectImportContext importContext);
    }
}
