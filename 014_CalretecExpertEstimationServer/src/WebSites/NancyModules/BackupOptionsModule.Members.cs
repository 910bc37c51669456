using System;
using System.IO;
using Nancy;
using Nancy.ModelBinding;
using Calretec.ExpertEstimation.Domain.Entities.ServerConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Server.Infrastructure;
using Calretec.ExpertEstimation.Server.WebSites.Models;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules
{
    partial class BackupOptionsModule
    {
        private readonly IUnitOfWork _unitOfWork;
    }
}
