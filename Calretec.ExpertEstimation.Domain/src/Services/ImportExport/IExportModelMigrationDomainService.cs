using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Provides migration export model migration services.
    /// </summary>
    public interface IExportModelMigrationDomainService
    {
        /// <summary>
        /// Migrates a series of export models to latest model version.
        /// </summary>
        ProjectExportModel MigrateToCurrentVersion(byte[][] data, bool cleanProjectId = false);
    }
}
