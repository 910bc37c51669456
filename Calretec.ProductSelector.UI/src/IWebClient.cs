using System.Net;
using System.Threading.Tasks;

namespace Calretec.ProductSelector.UI
{
    /// <summary>
    /// Abstraction of a WebClient used for data downloads, to allow for mocking in tests.
    /// </summary>
    public interface IWebClient
    {
        /// <summary>
        ///     Returns the resource as a System.Byte array.
        /// </summary>
        /// <param name="address">URI of the resource to download.</param>
        /// <returns>A byte array containing the resource data.</returns>
        byte[] DownloadData(string address);

        /// <summary>
        /// Lets tests mock downloads that report their progress through events instead of by
        /// polling.
        /// </summary>
        event DownloadProgressChangedEventHandler DownloadProgressChanged;

        event DownloadDataCompletedEventHandler DownloadDataCompleted;

        Task<byte[]> DownloadDataTaskAsync(System.Uri uri);
    }
}
