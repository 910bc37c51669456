namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Marks a domain service that exports one part of a project into the export model and
    /// imports it back from an import context.
    /// </summary>
    public interface IImportAndExport
    {
    }
}
