/*
 * Provider of connected users, given as two separate sequences. It also offers a lookup by user
 * token id and the set of connected project ids.
 */
#nullable enable

using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ConnectedClients;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;

namespace Calretec.ExpertEstimation.Client.Providers
{
    public interface IConnectedUsersProvider : IModelDataProvider
    {
        IEnumerable<IConnectedUserModel> ConnectedUsers { get; }
        IEnumerable<IConnectedUserModel> AllConnectedUsers { get; }
        IConnectedUserModel GetUser(System.Guid userTokenId);
        HashSet<System.Guid> GetConnectedProjectIds();
    }
}
