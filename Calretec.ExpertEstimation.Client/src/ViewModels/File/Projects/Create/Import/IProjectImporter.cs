/*
 * Checks whether a single file can be imported, then imports it to a server folder.
 */
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create.Import
{
    public interface IProjectImporter
    {
        bool CanImport(string fileName);

        ImportResult Import(string fileName, string serverEndpoint, System.Guid folderId);
    }
}
