using System;
using System.Linq;
using Nancy;
using Nancy.ModelBinding;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Security;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Server.WebSites.Models;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules
{
    partial class UsersModule
    {
        private readonly IUnitOfWork _unitOfWork;
    }
}
