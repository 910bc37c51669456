using System;
using System.Collections.Generic;
using System.IO;

namespace Calretec.ExpertEstimation.Server.Common
{
    /// <summary>
    /// Where the server keeps its data. The server runs from "Expert Estimation\Server\{Version}", so
    /// the data folders sit two levels up, in "Expert Estimation", and survive an upgrade to a new
    /// version folder; the install actions look for the Exports folder there. The
    /// "CustomisedBaseFolderPath" setting moves them elsewhere.
    /// </summary>
    public static class FolderPaths
    {
        public static string BaseFolder { get; } = Path.GetFullPath(
            ApplicationConfigurationHelper.GetValueOrDefault("CustomisedBaseFolderPath",
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..")));

        /// <summary>
        /// The root of the drive holding the data, in the form DriveInfo.Name uses ("C:\" or "/").
        /// </summary>
        public static string BaseFolderDriveLabel => Path.GetPathRoot(BaseFolder);

        public static string Databases => Path.Combine(BaseFolder, "Databases");

        public static string ProjectsDatabase => Path.Combine(Databases, "Projects");

        public static string AttachmentsDatabase => Path.Combine(Databases, "Attachments");

        public static string ArchiveProjectsDatabase => Path.Combine(Databases, "ArchiveProjects");

        /// <summary>
        /// Stores kept beside the project databases, such as the chat database.
        /// </summary>
        public static string AncillaryDatabase => Path.Combine(Databases, "Ancillary");

        /// <summary>
        /// Every database folder; an import archives and then clears all of them.
        /// </summary>
        public static IEnumerable<string> DatabasePaths => new[] { ProjectsDatabase, AttachmentsDatabase, ArchiveProjectsDatabase, AncillaryDatabase };

        public static string Exports => Path.Combine(BaseFolder, "Exports");

        public static string Archive => Path.Combine(BaseFolder, "Archive");
    }
}
