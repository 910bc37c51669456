using System;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Provides services for importing/exporting quotation comparisons.
    /// </summary>
    public interface IQuotationComparisonImportExportDomainService : IImportAndExport
    {
        /// <summary>
        /// Exports project quototation comparisons.
        /// </summary>
        QuotationComparisonExportModel[] Export(Guid projectId, bool withSpreadsheetLinks);

        /// <summary>
        /// Imports project quototation comparisons.
        /// </summary>
        void Import(IProjectImportContext context);
    }
}
