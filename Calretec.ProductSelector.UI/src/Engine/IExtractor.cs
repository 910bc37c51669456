/*
 * Contract for unpacking package bytes into a directory path while reporting progress.
 */
namespace Calretec.ProductSelector.UI.Engine
{
    public interface IExtractor
    {
        void Extract(byte[] content, string path, IProgressReporter reporter);
    }
}
