/*
 * Builds an HttpClient that goes through the system proxy with the logged-on user's network
 * credentials. It can report download progress to an optional callback and sends a user agent
 * naming the product selector and its version.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Handlers;

namespace Calretec.ProductSelector.Core.Infrastructure;

public class HttpClientFactory : IHttpClientFactory
{
  public HttpClient Build(
    Uri baseUri,
    TimeSpan? timeout = null,
    Action<HttpProgressEventArgs> progressChangedCallback = null
  )
  {
    HttpClientHandler clientHandler = new()
    {
      Proxy = WebRequest.GetSystemWebProxy()
    };

    clientHandler.Proxy.Credentials = CredentialCache.DefaultNetworkCredentials;

    ProgressMessageHandler progress = new(clientHandler);

    // Only receive progress is hooked; without a callback, no handler is attached at all.
    if (progressChangedCallback != null)
    {
      progress.HttpReceiveProgress += (sender, args) =>
      {
        progressChangedCallback?.Invoke(args);
      };
    }

    // The client owns the handler chain, so disposing it also disposes the progress and client
    // handlers. Without a timeout, HttpClient's default applies.
    HttpClient httpClient = timeout.HasValue ? new(progress, true) { BaseAddress = baseUri, Timeout = timeout.Value } : new(progress, true) { BaseAddress = baseUri };

    httpClient.DefaultRequestHeaders.UserAgent.Add(new ProductInfoHeaderValue("CalretecProductSelector", Constants.ProductSelectorVersion.ToString()));

    return httpClient;
  }
}
