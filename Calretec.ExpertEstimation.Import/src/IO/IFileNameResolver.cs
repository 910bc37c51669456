using Calretec.ExpertEstimation.Import.Model;

namespace Calretec.ExpertEstimation.Import.IO
{
    public interface IFileNameResolver
    {
        /// <summary>
        /// Gets the file name.
        /// </summary>
        /// <param name="file">The file for which to get the name.</param>
        /// <returns>Fully-qualified file name.</returns>
        string GetFileName(DbfFile file);

        string GetDirectory();
    }
}
