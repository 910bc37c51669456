using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;
using System;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    partial class SubcontractorComparisonCommandService
    {
        private readonly ISubcontractorCloningService _cloningService;
    }
}
