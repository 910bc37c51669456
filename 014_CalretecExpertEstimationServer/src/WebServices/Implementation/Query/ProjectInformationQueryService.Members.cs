using System.Linq;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Domain.Services.Check.LinkedProjectAccess;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.MessageSubscription;
using Calretec.ExpertEstimation.Dtos.ProjectInformation.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    partial class ProjectInformationQueryService
    {
        private readonly Domain.Interfaces.ICalculationScheduler _calculationScheduler;
        private readonly IConnectedClientManager _connectedClientManager;
        private readonly ILockManager _lockManager;
    }
}
