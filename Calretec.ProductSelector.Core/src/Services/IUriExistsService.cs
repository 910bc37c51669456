using System.Threading.Tasks;

namespace Calretec.ProductSelector.Core.Services;

/// <summary>
/// Defines a service for confirming whether a uri exists.
/// </summary>
public interface IUriExistsService
{
    /// <summary>
    /// Takes the uri as a raw string, so parsing is left to the implementation.
    /// </summary>
    Task<bool> UriExistsAsync(string uri);
}
