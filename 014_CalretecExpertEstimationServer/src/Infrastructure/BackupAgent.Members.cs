using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Autofac;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.Entities.ServerConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ImportExport;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Infrastructure;
using Calretec.ExpertEstimation.Server.WindowsService;
using Calretec.ExpertEstimation.Utils;
using Calretec.ExpertEstimation.WebServices.Messages;
using Serilog;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Server.Infrastructure
{
    partial class BackupAgent : IStartWhenAppStarts, IHandle<Domain.Facts.Project.ProjectModifiedDateChanged>
    {
        private readonly IConnectedClientManager _connectedClientManager;
    }
}
