/*
 * Named positions numbered 0 to 9 for start-up ordering, from DatabaseScanBefore at 0 up to Last
 * at 9.
 */
namespace Calretec.ExpertEstimation.Domain
{
    public enum StartOrder
    {
        DatabaseScanBefore = 0,
        RepositoriesCreated = 1,
        PreStartChecks = 2,
        DontCare = 3,
        DatabaseScanAfter = 4,
        AfterPersistence = 5,
        ClientFilesChecksumCache = 6,
        KeepAliveBackgroundSender = 7,
        BackupAgent = 8,
        Last = 9
    }
}
