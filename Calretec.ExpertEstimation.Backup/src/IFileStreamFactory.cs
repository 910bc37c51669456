using System.IO;

namespace Calretec.ExpertEstimation.Backup
{
    /// <summary>
    /// Creates <see cref="Stream"/> objects associated with files.
    /// </summary>
    public interface IFileStreamFactory
    {
        Stream CreateStream(string path, FileMode mode, FileAccess access);
    }
}
