using System;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Provides services for importing/exporting resource calculation templates.
    /// </summary>
    public interface IResourceCalculationTemplateImportExportDomainService : IImportAndExport
    {
        /// <summary>
        /// Exports resource calculation templates.
        /// </summary>
        ResourceCalculationTemplateExportModel[] Export(Guid projectId, bool withSpreadsheetLinks);

        /// <summary>
        /// Imports resource calculation templates.
        /// </summary>
        void Import(IProjectImportContext importContext);
    }
}
