/*
 * Import precondition that asks UpgradeVerificationCheck.VerifyExportCompleted whether the prior
 * export finished and stores that boolean as the Passed flag of an UpgradeVerification result. Its
 * Order is 0, ahead of the disk space check's 1.
 */
using Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions.PreExportImportCheckModels;

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions.Strategies.Import
{
    public class PreImportPreviousExportVerificationCheckStrategy : IPreImportCheckStrategy
    {
        public string Name => "Previous Export Verification Check";

        public int Order => 0;

        public IExportImportCheckResult Run()
        {
            return new UpgradeVerification
            {
                Passed = UpgradeVerificationCheck.VerifyExportCompleted()
            };
        }
    }
}
