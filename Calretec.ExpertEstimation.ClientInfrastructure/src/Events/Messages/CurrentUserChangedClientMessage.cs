using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// The user signed in to the server changed; AuthenticationType is how the new user signed in
    /// (None when signed out).
    /// </summary>
    public class CurrentUserChangedClientMessage : ClientMessageBase
    {
        public CurrentUserChangedClientMessage(AuthenticationType authenticationType)
        {
            AuthenticationType = authenticationType;
        }

        public AuthenticationType AuthenticationType { get; }

        /// <summary>
        /// Whether the security provider reloads the user's privileges from the server.
        /// </summary>
        public bool ReloadPrivileges { get; set; }
    }
}
