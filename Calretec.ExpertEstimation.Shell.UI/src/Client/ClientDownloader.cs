/*
 * Fetches client package bytes from a server, either through the WCF service or over HTTP. The
 * HTTP path runs the async download on the thread pool, blocks until it finishes, and reports
 * progress through a callback. It returns null for a non-absolute URL, a non-success status or any
 * exception, and only the exception case is logged. BuildHttpClient sends the logged-on user's
 * default credentials via NTLM to the target and to the system proxy, and wraps the handler so
 * that receive progress can be observed.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Handlers;
using System.Threading.Tasks;

using Calretec.ExpertEstimation.Shell.UI.Wcf;

using Serilog;

namespace Calretec.ExpertEstimation.Shell.UI.Client
{
    internal static class ClientDownloader
    {
        /// <summary>
        /// No error handling here, so any exception from the WCF call reaches the caller.
        /// </summary>
        public static byte[] DownloadClientUsingWcf(string serverUriWithTransport)
        {
            return WcfService.DownloadClientFromServer(serverUriWithTransport);
        }

        public static byte[] DownloadClientUsingHttp(
            string clientVersion,
            string clientDownloadUrl,
            Action<double, string> updateProgress)
        {
            // Running inside Task.Run means the awaits below do not resume on the caller's
            // synchronization context, which GetResult keeps blocked until the download completes.
            // Every exception is caught inside, so the caller only ever sees a byte array or null.
            return Task.Run(async () =>
                       {
                           try
                           {
                               // A relative or malformed URL returns null without being logged.
                               if (!Uri.TryCreate(clientDownloadUrl, UriKind.Absolute, out var uri))
                               {
                                   return null;
                               }

                               // The message shows sizes in whole Kb using integer division, so
                               // 1,536,000 bytes shows as 1500 Kb. When the server sends no
                               // length, TotalBytes is null and the total is left blank.
                               using (var httpClient = BuildHttpClient(
                                          uri,
                                          progressChangedCallback: args => updateProgress?.Invoke(
                                                                       args.ProgressPercentage,
                                                                       $"Downloading Client ({args.BytesTransferred / 1024} Kb / {args.TotalBytes / 1024} Kb)")))
                               {
                                   // only HttpCompletionOption.ResponseHeadersRead supports progress changed notifications.
                                   using (var response =
                                          await httpClient.GetAsync(clientDownloadUrl, HttpCompletionOption.ResponseHeadersRead))
                                   {
                                       // A non-success status code returns null without logging,
                                       // just as a bad URL does.
                                       return !response.IsSuccessStatusCode
                                                  ? null
                                                  : await response.Content.ReadAsByteArrayAsync();
                                   }
                               }
                           }
                           catch (Exception ex)
                           {
                               Log.Error(ex, $"Failed to download client {clientVersion} from {clientDownloadUrl}.");
                               return null;
                           }
                       })
                       .GetAwaiter()
                       .GetResult();
        }

        /// <summary>
        /// Builds a client whose BaseAddress is the download URI. When no timeout is given,
        /// HttpClient's default timeout applies.
        /// </summary>
        private static HttpClient BuildHttpClient(
            Uri baseUri,
            TimeSpan? timeout = null,
            Action<HttpProgressEventArgs> progressChangedCallback = null)
        {
            var credentialCache = new CredentialCache
                                  {
                                      {
                                          baseUri, "NTLM", CredentialCache.DefaultNetworkCredentials
                                      }
                                  };

            var handler = new HttpClientHandler
                          {
                              Proxy = WebRequest.GetSystemWebProxy(),
                              Credentials = credentialCache,
                              PreAuthenticate = true,
                          }; 

            // The system proxy also receives the default network credentials, so an authenticating
            // proxy is answered with the current Windows user's credentials.
            handler.Proxy.Credentials = CredentialCache.DefaultNetworkCredentials;

            var progressHandler = new ProgressMessageHandler(handler);
            if (progressChangedCallback != null)
            {
                // Only receive progress is forwarded; send progress is not reported.
                progressHandler.HttpReceiveProgress += (_, args) => progressChangedCallback.Invoke(args);
            }

            return timeout != null
                       ? new HttpClient(progressHandler) { BaseAddress = baseUri, Timeout = timeout.Value }
                       : new HttpClient(progressHandler) { BaseAddress = baseUri };
        }
    }
}
