using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Autofac;
using Microsoft.IO;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.CoinsExport;
using Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport;
using Calretec.ExpertEstimation.Domain.Services.ImportExport;
using Calretec.ExpertEstimation.Domain.Services.JobpacExport;
using Calretec.ExpertEstimation.Domain.Services.ProjectArchive;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Services.Security;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Server.Features;
using Calretec.ExpertEstimation.Shell.Contracts;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Serilog;
using Serilog.Events;
using Calretec.ExpertEstimation.Dtos.Locks;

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
