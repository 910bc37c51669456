/*
 * Contract for checking asynchronously whether a given URI exists.
 */
using System.Threading.Tasks;

namespace Calretec.ProductSelector.UI.Services
{
    public interface IUriExistsService
    {
        Task<bool> UriExists(string uri);
    }
}
