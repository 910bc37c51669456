namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions.PreExportImportCheckModels
{
    /// <summary>
    /// A check run by PreExportChecks before an export starts.
    /// </summary>
    public interface IPreExportCheckStrategy : IPreExportImportCheckStrategy
    {
    }

    /// <summary>
    /// A check run by PreImportChecks before an import archives the databases.
    /// </summary>
    public interface IPreImportCheckStrategy : IPreExportImportCheckStrategy
    {
    }
}
