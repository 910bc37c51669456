using System;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Provides services for importing/exporting project's margin aggregate.
    /// </summary>
    public interface IMarginImportExportDomainService : IImportAndExport
    {
        /// <summary>
        /// Exports project's margin aggregate.
        /// </summary>
        MarginWithResourceTypesExportModel Export(Guid projectId);

        /// <summary>
        /// Imports a margin aggregate.
        /// </summary>
        Guid Import(IProjectImportContext importContext);
    }
}
