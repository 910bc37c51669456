namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions
{
    /// <summary>
    /// Exports every project to the archive folder.
    /// </summary>
    public interface IExportProjects : IExportAction
    {
    }

    /// <summary>
    /// Exports the server-wide aggregates (configuration, security, folders, report configurations,
    /// policies).
    /// </summary>
    public interface IExportSystemAggregates : IExportAction
    {
    }

    /// <summary>
    /// Exports the chat database.
    /// </summary>
    public interface IExportChatSystem : IExportAction
    {
    }

    /// <summary>
    /// Imports the exported projects.
    /// </summary>
    public interface IImportProjects : IImportAction
    {
    }

    /// <summary>
    /// Implemented by services that must start once the system aggregates of an import have been
    /// committed to the repositories.
    /// </summary>
    public interface IStartOnImport
    {
        void Start();
    }
}
