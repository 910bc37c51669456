/*
 * Result of the check that the last export finished: Passed decides whether ErrorMessage or
 * PassedMessage holds text, the other being empty, and IsExport is always false.
 */
namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions.PreExportImportCheckModels
{
    public class UpgradeVerification : IExportImportCheckResult
    {
        public bool Passed { get; set; }

        public string ErrorMessage => 
            this.Passed == false 
                ? "Previous export did not complete successfully. Import will not run." 
                : string.Empty;

        public string PassedMessage =>
            this.Passed == false
                ? string.Empty
                : "Export success verified. Import will commence";

        public bool IsExport => false;
    }
}
