using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Provides services for importing/exporting project's security configuration.
    /// </summary>
    public interface IProjectSecurityImportExportDomainService : IImportAndExport
    {
        /// <summary>
        /// Exports the project's security configuration so it can be re-established by Import on
        /// the target project.
        /// </summary>
        ProjectSecurityConfigurationExportModel Export(Guid projectId);

        /// <summary>
        /// Establish project security from import context.
        /// </summary>
        void Import(IProjectImportContext projectImportContext);

        /// <summary>
        /// Exports effective privileges for a project that has been cloned.
        /// </summary>
        /// <param name="clonedProjectId">Id of the cloned project</param>
        /// <returns>Effective privileges for the clone.
        /// When you clone a project, it seems that you can see it in the Project Browser, even without privileges.
        /// This method has been added to get effective privileges that can then be imported into the clone.</returns>
        ProjectSecurityConfigurationExportModel ExportEffectivePrivilegesForProjectClone(Guid clonedProjectId);
    }
}
