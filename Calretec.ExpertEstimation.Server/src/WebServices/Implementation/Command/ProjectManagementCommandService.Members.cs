/*
 * Declares the six readonly collaborators of ProjectManagementCommandService: the connected-client
 * manager, three Coins export services (export, export options and export validation), the
 * project-archiving domain service and the project-schedule query domain service. Only a
 * constructor can assign them.
 */
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Domain.Services.CoinsExport;
using Calretec.ExpertEstimation.Domain.Services.ProjectArchive;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    partial class ProjectManagementCommandService
    {
        private readonly IConnectedClientManager _connectedClientManager;
        private readonly IExportToCoinsService _exportToCoinsService;
        private readonly IGetCoinsExportOptionsService _getCoinsExportOptionService;
        private readonly IProjectArchivingDomainService _projectArchivingDomainService;
        private readonly IProjectScheduleQueryDomainService _projectScheduleQueryDomainService;
        private readonly IValidateCoinsExportService _validateCoinsExportService;
    }
}
