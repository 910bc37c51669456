/*
 * Contract that returns a component's bytes for the given installation information while reporting
 * progress.
 */
using Calretec.ProductSelector.Core.Engine.Models;

namespace Calretec.ProductSelector.Core.Engine;

public interface IComponentRetriever
{
    Task<byte[]> RetrieveComponentAsync(
        InstallationInformation installationInformation,
        IProgressReporter progressReporter);
}
