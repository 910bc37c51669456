using Nancy;
using Nancy.ModelBinding;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Security;
using Calretec.ExpertEstimation.Dtos.SecurityConfiguration;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Server.WebSites.Models;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules
{
    partial class GroupsModule
    {
        private readonly IUnitOfWork _unitOfWork;
    }
}
