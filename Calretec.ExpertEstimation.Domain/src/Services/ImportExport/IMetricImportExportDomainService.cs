using System;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Provides services for importing/exporting project metrics.
    /// </summary>
    public interface IMetricImportExportDomainService : IImportAndExport
    {
        /// <summary>
        /// Exports project metrics.
        /// </summary>
        MetricExportModel[] Export(Guid projectId);

        /// <summary>
        /// Imports project metrics.
        /// </summary>
        void Import(IProjectImportContext importContext);
    }
}
