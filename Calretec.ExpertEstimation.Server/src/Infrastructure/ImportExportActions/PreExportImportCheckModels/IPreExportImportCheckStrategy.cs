/*
 * Contracts for named, ordered checks run before export or import. Each check reports whether it
 * passed, an error message, and whether it was an export check.
 */
namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions.PreExportImportCheckModels
{
    public interface IExportImportCheckResult
    {
        bool Passed { get; }

        string ErrorMessage { get; }

        bool IsExport { get; }
    }

    /// <summary>
    /// IPreExportImportCheckStrategy
    /// </summary>
    /// <remarks>Is runs for both import and export</remarks>
    public interface IPreExportImportCheckStrategy
    {
        string Name { get; }

        int Order { get; }

        IExportImportCheckResult Run();
    }
}
