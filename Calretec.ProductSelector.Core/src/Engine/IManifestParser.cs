/*
 * Contract that loads a Manifest from a zip file path, returning a ProcessResult, and checks a
 * component path for a manifest.
 */
using Calretec.ProductSelector.Core.Engine.Models;

namespace Calretec.ProductSelector.Core.Engine;

public interface IManifestParser
{
    ProcessResult TryLoadManifest(string zipFilePath, out Manifest? manifest);

    bool HasManifest(string componentPath);
}
