/*
 * Opens a new net.tcp channel to one server service for each call, runs one operation on it and
 * closes it again, so no connection is kept between calls. The public methods only choose the
 * contract, the operation and the value to return on failure. Call builds the address from the
 * contract's name and does the logging, closing and aborting. Beat then turns the JSON it gets
 * back into a HeartbeatResponse.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using Calretec.ExpertEstimation.Shell.Contracts;
using Newtonsoft.Json;
using Serilog;

namespace Calretec.ExpertEstimation.Shell.UI.Wcf
{
    /// <summary>
    /// Calls to the server's shell-facing WCF services. Each service listens at the server uri plus
    /// its contract name without the leading "I" and the trailing "Service", for example
    /// net.tcp://host:5001/Heartbeat. A failed call is logged and answers null or false.
    /// </summary>
    public static class WcfService
    {
        public static string GetServerVersion(string serverUriWithTransport)
        {
            return Call<IExpertEstimationService, string>(serverUriWithTransport, service => service.GetVersion(), null);
        }

        public static bool CheckIfProjectExists(string serverUriWithTransport, Guid projectId)
        {
            // A failed call returns false, the same answer as for a project that does not exist.
            return Call<IExpertEstimationService, bool>(serverUriWithTransport, service => service.Exists(projectId), false);
        }

        /// <summary>
        /// The server answers an empty array when it has no client zip; that counts as no download.
        /// </summary>
        public static byte[] DownloadClientFromServer(string serverUriWithTransport)
        {
            var zipBytes = Call<IExpertEstimationService, byte[]>(serverUriWithTransport, service => service.GetClient(), null);
            return zipBytes == null || zipBytes.Length == 0 ? null : zipBytes;
        }

        public static HeartbeatResponse Beat(string serverUriWithTransport)
        {
            // An empty answer and unreadable JSON are treated like a failed call, so the caller
            // only ever gets null.
            var json = Call<IHeartbeatService, string>(serverUriWithTransport, service => service.Beat(), null);
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }

            try
            {
                return JsonConvert.DeserializeObject<HeartbeatResponse>(json);
            }
            catch (JsonException e)
            {
                Log.Error(e, "[WcfService] Unreadable heartbeat from {Server}.", serverUriWithTransport);
                return null;
            }
        }

        private static TResult Call<TService, TResult>(string serverUriWithTransport, Func<TService, TResult> call, TResult failed)
        {
            // Drops the first character and the trailing "Service". "IHeartbeatService" has 17
            // characters, so Substring(1, 17 - 8) gives "Heartbeat". The contract name must
            // therefore start with one extra character and end in Service.
            var serviceName = typeof(TService).Name.Substring(1, typeof(TService).Name.Length - "IService".Length);
            var address = new EndpointAddress(new Uri(new Uri(Constants.GetServerUriWithTransport(serverUriWithTransport).TrimEnd('/') + "/"), serviceName));

            var factory = new ChannelFactory<TService>(CreateBinding(), address);
            var channel = factory.CreateChannel();
            try
            {
                // Closing is inside the try, so a failure while closing also returns the failed
                // value, even though the operation itself returned.
                var result = call(channel);
                ((IClientChannel)channel).Close();
                factory.Close();
                return result;
            }
            catch (Exception e)
            {
                // Abort is used instead of Close because closing a faulted channel can itself
                // throw.
                Log.Error(e, "[WcfService] Call to {Address} failed.", address.Uri);
                ((IClientChannel)channel).Abort();
                factory.Abort();
                return failed;
            }
        }

        private static Binding CreateBinding()
        {
            // Uses unsecured TCP with every size quota at int.MaxValue, so a whole client zip can
            // come back as one byte array. A send may take up to ten minutes and opening a
            // connection up to ten seconds.
            return new NetTcpBinding(SecurityMode.None)
            {
                MaxBufferSize = int.MaxValue,
                MaxReceivedMessageSize = int.MaxValue,
                SendTimeout = TimeSpan.FromMinutes(10),
                OpenTimeout = TimeSpan.FromSeconds(10),
                ReaderQuotas = new XmlDictionaryReaderQuotas
                {
                    MaxArrayLength = int.MaxValue,
                    MaxBytesPerRead = int.MaxValue,
                    MaxDepth = 100,
                    MaxStringContentLength = int.MaxValue,
                }
            };
        }
    }
}
