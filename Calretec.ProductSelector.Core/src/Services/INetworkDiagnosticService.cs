using Calretec.ProductSelector.Core.Models;
using System.Threading.Tasks;

namespace Calretec.ProductSelector.Core.Services;

/// <summary>
/// Provides functionality to retrieve information relating to diagnostic checks
/// </summary>
public interface INetworkDiagnosticService
{
    /// <summary>
    /// Retrieves the results of the diagnostic checks from the API if it's enabled otherwise returns null
    /// </summary>
    /// <param name="licenseKey">The license key to apply to the checks results</param>
    Task<NetworkDiagnosticResponse[]> CheckNetworkStatusAsync(string licenseKey);
}
