using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.WebServices.CarbonProfiles;
using Calretec.ExpertEstimation.WebServices.Matrices;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.WebServices.Shared.Responses;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    partial class CarbonProfileCommandService
    {
        private readonly ICarbonProfileCreationDomainService _carbonProfileCreationDomainService;
        private readonly ICarbonProfileDeletionDomainService _carbonProfileDeletionDomainService;
        private readonly ICarbonProfileUpdateDomainService _carbonProfileUpdateDomainService;
    }
}
