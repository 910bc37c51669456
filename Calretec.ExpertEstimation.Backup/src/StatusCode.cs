/*
 * Outcome codes for a backup run, exposed through BackupEngine.StatusCode.
 */
namespace Calretec.ExpertEstimation.Backup
{
    public enum StatusCode
    {
        Success = 0,
        InvalidArgument = 1,
        TestConnectionFailed = 2,
        TestFileAccessFailed = 3,
        ExportFailed = 4
    }
}
