/*
 * Recursively copies a directory tree into a zip archive and stores every file uncompressed. Entry
 * names start with the source directory's own name and use forward slashes, so x.txt in folder sub
 * of directory data becomes data/sub/x.txt.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace Calretec.ExpertEstimation.Extensions
{
    public static class ZipArchiveExtensions
    {
        public static void AddDirectoryToZip(this ZipArchive archive, DirectoryInfo sourceDir)
        {
            if (archive == null)
            {
                throw new ArgumentNullException(nameof(archive));
            }

            if (sourceDir == null)
            {
                throw new ArgumentNullException(nameof(sourceDir));
            }

            if (!sourceDir.Exists)
            {
                // The exception message carries only the directory's name, not its full path.
                throw new DirectoryNotFoundException(sourceDir.Name);
            }

            AddFilesAndFolders(archive, sourceDir, sourceDir.Name);
        }

        private static void AddFilesAndFolders(ZipArchive archive, DirectoryInfo sourceDir, string relativeFolderPath)
        {
            // Files at each level are added before the method descends into subfolders. Only files
            // create entries, so an empty directory leaves nothing in the archive.
            foreach (var file in sourceDir.GetFiles())
            {
                var entryName = CombinePath(relativeFolderPath, file.Name);
                archive.CreateEntryFromFile(file.FullName, entryName, CompressionLevel.NoCompression);
            }

            foreach (var directory in sourceDir.GetDirectories())
            {
                var directoryPath = CombinePath(relativeFolderPath, directory.Name);
                AddFilesAndFolders(archive, directory, directoryPath);
            }
        }

        private static string CombinePath(string path1, string path2)
        {
            return path1 + "/" + path2;
        }
    }
}
