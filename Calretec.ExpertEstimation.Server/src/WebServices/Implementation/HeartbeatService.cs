/*
 * Builds the heartbeat a client polls for and serialises it to a JSON string. It carries a fixed
 * online status, the server version, the API port, the client checksums held by
 * ClientFileChecksumCache, the client download URL and a security flag. The URL, port and security
 * flag are worked out once in the constructor, while the version and checksums are read on every
 * beat.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Server.Infrastructure;
using Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions;
using Calretec.ExpertEstimation.Shell.Contracts;
using Serilog;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation
{
    [DataContract]
    public class HeartbeatResponse
    {
        [DataMember]
        public string OnlineStatus { get; set; }
        [DataMember]
        public string ServerVersion { get; set; }
        [DataMember]
        public string ClientVersion { get; set; }
        [DataMember]
        public string ApiPort { get; set; }
        [DataMember]
        public string ClientZipCheckSum { get; set; }
        [DataMember]
        public Dictionary<string, string> ClientFileCheckSumsByFileName { get; set; }
        [DataMember]
        public string ClientDownloadUrl { get; set; }

        [DataMember]
        /// <summary>
        /// Used to inform the client of important Key/Value settings the server wants to communicate to the client - IE: Security Enabled.
        /// This Dictionary provides us the ability to expand the set of information, we need the client to know, without breaking backwards compatibility.
        /// Any functionality reliant on these values should check for the existence of them.
        /// </summary>
        public Dictionary<string, string> AdditionalDetails { get; set; }
    }

    public sealed class HeartbeatService : IHeartbeatService
    {
        private readonly string _clientDownloadUrl;
        private readonly string _apiPort;
        private readonly bool _securityEnabled;

        public HeartbeatService(Infrastructure.ImportExportActions.IApplicationSettingsProvider appSettingProvider, IServerSecurityConfigurationRepository serverSecurityConfigurationRepository)
        {
            var baseWebUrl = ApplicationConfigurationHelper.GetValueOrDefault("BaseWebUrl", "http://+:1234");
            _clientDownloadUrl = baseWebUrl + "/download/client";
            // Strips the wildcard prefix to leave only the port, so the default gives 1234; a base
            // URL in any other form is left whole.
            _apiPort = baseWebUrl.Replace("http://+:", string.Empty);
            // A missing configuration or a missing flag both count as security disabled.
            _securityEnabled = serverSecurityConfigurationRepository.GetConfiguration()?.IsSecurityEnabled ?? false;
        }

        public string Beat()
        {
            Log.Debug("Client requesting heart beat.");
            var response = new HeartbeatResponse
            {
                OnlineStatus = "Online",
                ServerVersion = CommonConstants.CurrentVersion,
                ApiPort = _apiPort,
                ClientZipCheckSum = ClientFileChecksumCache.ClientZipCheckSum,
                ClientFileCheckSumsByFileName = ClientFileChecksumCache.FileChecksumDictionary,
                ClientDownloadUrl = _clientDownloadUrl,
                AdditionalDetails = new Dictionary<string, string>
                {
                    {"Security Enabled", this._securityEnabled ? "Yes" : "No"}
                }
            };

            // The checksum map is logged only as its file count, or as Null when the cache holds
            // none.
            Log.Debug("Sending Heartbeat Response: OnlineStatus: {OnlineStatus}, ServerVersion: {ServerVersion}, ApiPort: {ApiPort}, ClientZipCheckSum: {ClientZipCheckSum}, ClientFileCheckSumsByFileName (# Files): {CheckSums}",
                response.OnlineStatus,
                response.ServerVersion,response.ApiPort,response.ClientZipCheckSum,
                response.ClientFileCheckSumsByFileName == null? "Null" : response.ClientFileCheckSumsByFileName.Count.ToString());

            return JsonConvert.SerializeObject(response);
        }
    }
}
