/*
 * Implements IFileStreamFactory by opening a FileStream on disk with the given mode and access.
 */
using System.IO;

namespace Calretec.ExpertEstimation.Backup
{
    /// <see cref="IFileStreamFactory"/>
    public class FileStreamFactory : IFileStreamFactory
    {
        public Stream CreateStream(string path, FileMode mode, FileAccess access)
        {
            return new FileStream(path, mode, access);
        }
    }
}
