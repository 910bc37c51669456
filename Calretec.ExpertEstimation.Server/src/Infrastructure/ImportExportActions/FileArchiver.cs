/*
 * Moves files into an archive folder and creates the folder when it is absent. An existing file is
 * never overwritten: when the name is already taken, ToUniqueString derives a new name from the
 * folder's current file names. ArchiveMany calls Archive on each path in turn with the same log
 * note.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;
using Serilog;

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions
{
    public static class FileArchiver
    {
        public static void Archive(string archiveFolder, string currentFilePath, string additionalLogInformation = "")
        {
            // A missing source file is ignored silently. Archiving a path that was already moved
            // therefore does nothing.
            if (!File.Exists(currentFilePath))
                return;

            if (!Directory.Exists(archiveFolder))
            {
                Directory.CreateDirectory(archiveFolder);
            }

            string currentFileName = Path.GetFileName(currentFilePath);
            string targetFullPath = Path.Combine(archiveFolder, currentFileName);

            // A direct move is only attempted when no file of that name exists in the folder,
            // since File.Move does not overwrite.
            if (!File.Exists(targetFullPath))
            {
                Log.Information(
                    "Moving {FilePath} to {NewFileName} - {AdditionalLogInformation}",
                    currentFilePath,
                    targetFullPath,
                    additionalLogInformation);
                File.Move(currentFilePath, targetFullPath);
            }
            else
            {
                // Lists the file names in the folder at the moment of the call. ToUniqueString
                // uses them to avoid a collision.
                List<string> existingTargetFileNames = Directory.GetFiles(archiveFolder).Select(Path.GetFileName).ToList();

                Log.Information(
                    "Moving {FilePath} to {TargetFolderPath} - {AdditionalLogInformation}",
                    currentFilePath,
                    archiveFolder,
                    additionalLogInformation);

                string newFileName =
                    Path.GetFileName(currentFilePath).ToUniqueString(existingTargetFileNames);

                // When no unique name is produced, the file stays where it is. The "Moving"
                // message above has already been logged.
                if (newFileName == null)
                    return;

                existingTargetFileNames.Add(newFileName);
                File.Move(currentFilePath, Path.Combine(archiveFolder, newFileName));
            }
        }

        public static void ArchiveMany(string archiveFolder, string[] filePaths, string additionalLogInformation)
        {
            foreach (var currentFilePath in filePaths)
            {
                Archive(archiveFolder, currentFilePath, additionalLogInformation);
            }
        }
    }
}
