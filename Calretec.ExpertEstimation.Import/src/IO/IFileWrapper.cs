/*
 * Hides the test of whether a named file exists behind an interface.
 */
namespace Calretec.ExpertEstimation.Import.IO
{
    public interface IFileWrapper
    {
        bool Exists(string fileName);
    }
}
