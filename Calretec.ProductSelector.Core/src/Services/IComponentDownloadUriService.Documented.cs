using Calretec.ProductSelector.Contracts;
using System.Threading.Tasks;

namespace Calretec.ProductSelector.Core.Services;

/// <summary>
/// Defines a service to retrieve the download location for a component.
/// </summary>
public interface IComponentDownloadUriService
{
    /// <summary>
    /// Returns the download location for one version of a component, resolved against the given
    /// extranet address.
    /// </summary>
    Task<string> GetComponentDownloadUriAsync(string extranetUrl, string productName, string componentName, VersionNumber componentVersion);
}
