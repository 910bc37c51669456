using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure
{
    /// <summary>
    /// The user signed in to the server in this client.
    /// </summary>
    public interface ICurrentUser
    {
        Guid UserId { get; }

        /// <summary>
        /// Keeps the user token the connected server issued for this user.
        /// </summary>
        void SetUserId(Guid userId);
    }
}
