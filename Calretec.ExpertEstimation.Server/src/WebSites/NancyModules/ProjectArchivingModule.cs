/*
 * Exposes endpoints under api for reading and changing the server's project archiving settings and
 * for forcing archiving runs. Reads go through the server configuration service, and saves write
 * that same configuration object back through the unit of work. The two force endpoints pass the
 * archiving service's result straight to a JSON response.
 */
using Calretec.ExpertEstimation.Domain.Services.ProjectArchive;
using Nancy;
using Calretec.ExpertEstimation.Server.WebSites.Models;
using Nancy.ModelBinding;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services;
using System;
using Nancy.Responses;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules
{
    public class ProjectArchivingModule : NancyModule
    {
        private readonly IProjectArchivingDomainService _projectArchivingDomainService;
        private readonly IServerConfigurationDomainService _serverConfigurationDomainService;
        private readonly IUnitOfWork _unitOfWork;

        public ProjectArchivingModule(IServerConfigurationDomainService serverConfigurationDomainService, IProjectArchivingDomainService projectArchivingDomainService, IUnitOfWork unitOfWork)
            : base("api")
        {
            _serverConfigurationDomainService = serverConfigurationDomainService;
            _projectArchivingDomainService = projectArchivingDomainService;
            _unitOfWork = unitOfWork;

            Get["forceArchiveAll"] = _ => ForceArchiveAll();
            Get["forceArchiveInactive"] = _ => ForceArchiveInactive();

            Get["projectArchiving"] = _ => GetOptions();

            Post["projectArchiving"] = _ => SaveOptions();
        }

        private Response GetOptions()
        {
            var configData = _serverConfigurationDomainService.GetServerConfiguration();
            var model = new ProjectArchivingOptionsModel(configData.ProjectArchivingConfiguration);
            return Response.AsJson(model);
        }

        private Response SaveOptions()
        {
            // Binds the posted body or form fields to the options model.
            var options = this.Bind<ProjectArchivingOptionsModel>();

            var serverConfig = _serverConfigurationDomainService.GetServerConfiguration();
            var archiveConfig = serverConfig.ProjectArchivingConfiguration;

            Enums.ProjectArchivingPeriodType periodType;
            // The period type name is parsed case-insensitively, and Update runs only if that
            // parse succeeds; the configuration is written and committed only when Update also
            // returns true.
            if (Enum.TryParse(options.SelectedPeriodType, true, out periodType) && archiveConfig.Update(options.Period, periodType))
            {
                _unitOfWork.Update(serverConfig);
                _unitOfWork.Commit();
            }

            // Returns 200 OK whether or not anything was saved, including when the period type is
            // unknown.
            return HttpStatusCode.OK;
        }

        /// <summary>
        /// Results are serialized with a new DefaultJsonSerializer instead of the module's AsJson
        /// helper.
        /// </summary>
        private Response ForceArchiveAll() => new JsonResponse(this._projectArchivingDomainService.ForceArchiveAllProjects(), new DefaultJsonSerializer());
        private Response ForceArchiveInactive() => new JsonResponse(this._projectArchivingDomainService.ForceArchiveInactiveProjects(), new DefaultJsonSerializer());
    }
}
