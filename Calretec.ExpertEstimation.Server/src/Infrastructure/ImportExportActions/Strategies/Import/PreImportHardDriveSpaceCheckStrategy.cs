/*
 * Import-side disk space precondition. It calls HardDriveSpaceCheck.CheckHardDriveSpace with false
 * and returns its result; its Order of 1 follows the previous-export verification's 0.
 */
using Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions.PreExportImportCheckModels;

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions.Strategies.Import
{
    public class PreImportHardDriveSpaceCheckStrategy : IPreImportCheckStrategy
    {
        public string Name => "Hard Drive Space Check";
        public int Order => 1;
        public IExportImportCheckResult Run()
        {
            return HardDriveSpaceCheck.CheckHardDriveSpace(false);
        }
    }
}
