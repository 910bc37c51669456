/*
 * Looks up the download URI for one product component version from the extranet API.
 */
using Calretec.ProductSelector.Contracts;
using System.Threading.Tasks;

namespace Calretec.ProductSelector.Core.Services
{
    public interface IComponentDownloadUriService
    {
        Task<string> GetComponentDownloadUriAsync(string extranetUrl, string productName, string componentName,
            VersionNumber componentVersion);
    }
}
