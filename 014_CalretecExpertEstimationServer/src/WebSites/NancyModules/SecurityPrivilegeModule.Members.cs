using System;
using System.Collections.Generic;
using System.Linq;
using Nancy;
using Nancy.ModelBinding;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Security;
using Calretec.ExpertEstimation.Dtos.SecurityConfiguration;
using Calretec.ExpertEstimation.Infrastructure;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Server.WebSites.Models;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Serilog;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules
{
    partial class SecurityPrivilegeModule
    {
        private readonly IUnitOfWork _unitOfWork;
    }
}
