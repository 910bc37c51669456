/*
 * Order values for post-install steps, with database migration at 0 and the server service at 4.
 */
namespace Calretec.ExpertEstimation.Server.Install
{
    public enum PostInstallExecutionOrderValue
    {
        DbMigration = 0,

        ProjectExportFor8300Versions = 1,
        ProjectExportReImport = 2,
        SetPathVariable = 3,
        ServerService = 4
    }
}
