/*
 * Checks whether two CATS data files can be imported, then imports them to a server endpoint under
 * a folder id.
 */
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create.Import
{
    public interface ICatsProjectImporter
    {
        bool CanImport(string dcFileName, string ohFileName);

        ImportResult Import(string dcDataFileName, string ohDataFileName, string serverEndpoint, Guid folderId);
    }
}
