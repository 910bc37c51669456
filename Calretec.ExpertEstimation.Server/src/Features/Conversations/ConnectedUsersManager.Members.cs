/*
 * Declares the connected users manager's start-up interface and its fields; they are readonly, so
 * only a constructor of this class can assign them.
 */
using Autofac;
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Server.Features.Conversations
{
    partial class ConnectedUsersManager : IStartWhenAppStarts
    {
        /// <summary>
        /// Live client registry, kept apart from the stored user records reached through the
        /// services below.
        /// </summary>
        private readonly IConnectedClientManager _connectedClientManager;
        private readonly IUserQueryDomainService _userQueryDomainService;
        private readonly IUserUpdateDomainService _userUpdateDomainService;
    }
}
