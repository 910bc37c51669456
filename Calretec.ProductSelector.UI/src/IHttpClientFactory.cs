/*
 * Contract for building an HttpClient for a base URI, with an optional timeout and an optional
 * callback for HTTP progress events.
 */
using System;
using System.Net.Http;
using System.Net.Http.Handlers;

namespace Calretec.ProductSelector.UI
{
    public interface IHttpClientFactory
    {
        HttpClient Build(Uri baseUri, TimeSpan? timeout = null, Action<HttpProgressEventArgs> progressChangedCallback = null);
    }
}
