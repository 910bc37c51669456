using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.ImportExport.Model;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Provides services for importing/exporting project policies.
    /// Policies are non-mandatory, and are designed for the Project Manager
    /// dashboard chart to give vis of policy compliance.
    /// </summary>
    public interface IProjectPolicyImportExportDomainService : IImportAndExport
    {
        /// <summary>
        /// Exports project policies.
        /// </summary>
        ProjectPolicyExportModel[] Export(Guid projectId);

        /// <summary>
        /// Imports project policies.
        /// </summary>
        void Import(IProjectImportContext importContext);
    }
}
