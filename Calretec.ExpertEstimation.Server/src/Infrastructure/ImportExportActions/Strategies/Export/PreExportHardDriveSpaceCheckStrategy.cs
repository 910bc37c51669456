/*
 * Export-side disk space precondition. It calls HardDriveSpaceCheck.CheckHardDriveSpace with true,
 * where the import counterpart passes false, returns that result unchanged and reports Order 0.
 */
using Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions.PreExportImportCheckModels;

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions.Strategies.Export
{
    public class PreExportHardDriveSpaceCheckStrategy : IPreExportCheckStrategy
    {
        public string Name => "Hard Drive Space Check";

        public int Order => 0;

        public IExportImportCheckResult Run()
        {
            return HardDriveSpaceCheck.CheckHardDriveSpace(true);
        }
    }
}
