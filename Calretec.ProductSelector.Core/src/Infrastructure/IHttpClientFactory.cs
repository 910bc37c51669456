using System;
using System.Net.Http;
using System.Net.Http.Handlers;

namespace Calretec.ProductSelector.Core.Infrastructure;

/// <summary>
/// Creates an instance of a <see cref="HttpClient" /> instance.
/// </summary>
public interface IHttpClientFactory
{
    /// <summary>
    /// Builds a <see cref="HttpClient" /> instance.
    /// </summary>
    /// <param name="baseUri">Base address to use.</param>
    /// <param name="timeout">Timeout time, or null to leave default.</param>
    /// <param name="progressChangedCallback">Download progress callback, or null.</param>
    HttpClient Build(Uri baseUri, TimeSpan? timeout = null, Action<HttpProgressEventArgs> progressChangedCallback = null);
}
