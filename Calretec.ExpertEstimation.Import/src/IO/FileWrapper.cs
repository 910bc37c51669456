/*
 * Passes existence checks straight to File.Exists behind the IFileWrapper interface.
 */
using System.IO;

namespace Calretec.ExpertEstimation.Import.IO
{
    public class FileWrapper : IFileWrapper
    {
        public bool Exists(string fileName)
        {
            return File.Exists(fileName);
        }
    }
}
