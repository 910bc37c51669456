/*
 * Contract that unpacks zip bytes into a target folder while reporting progress.
 */
namespace Calretec.ProductSelector.Core.Engine;

public interface IZipExtractor
{
    void Extract(IProgressReporter progressReporter, byte[] content, string targetPath);
}
