/*
 * Answers basic client queries: the server's version string, the bytes of Client.zip stored beside
 * the running assembly, and whether the repository holds a project with a given id.
 */
using System;
using System.IO;
using System.Reflection;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Server.Infrastructure;
using Calretec.ExpertEstimation.Shell.Contracts;
using Serilog;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation
{
    public sealed class ExpertEstimationService : IExpertEstimationService
    {
        private const string ClientFileName = "Client.zip";
        /// <summary>
        /// Resolved on first read and then cached; for example, an assembly in /opt/app/bin gives
        /// /opt/app/bin/Client.zip.
        /// </summary>
        public static string ClientZipLocation => _clientLocationZip ?? (_clientLocationZip = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), ClientFileName));
        private static string _clientLocationZip;
        private readonly IProjectRepository _projectRepository;

        public ExpertEstimationService(IProjectRepository projectRepository)
        {
            _projectRepository = projectRepository;
        }

        public string GetVersion()
        {
            return CommonConstants.CurrentVersion;
        }

        public byte[] GetClient()
        {
            var clientStoreLocation = ClientZipLocation;

            if (File.Exists(clientStoreLocation))
            {
                return File.ReadAllBytes(clientStoreLocation);
            }

            Log.Error("[ExpertEstimationService] Client.zip not found at location " + clientStoreLocation);

            // A missing file yields an empty array rather than an exception, so callers must treat
            // zero length as no client.
            return new byte[] { };
        }

        public bool Exists(Guid projectId)
        {
            // A null read means no such project.
            return _projectRepository.GetForRead(projectId, false) != null;
        }
    }
}
