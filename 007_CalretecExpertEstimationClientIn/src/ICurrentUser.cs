using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure
{
    /// <summary>
    /// The user signed in to the server in this client.
    /// </summary>
    public interface ICurrentUser
    {
        Guid UserId { get; }
    }
}
