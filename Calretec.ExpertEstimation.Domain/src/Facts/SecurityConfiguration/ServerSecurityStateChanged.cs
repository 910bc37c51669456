/*
 * Server-wide fact for turning security on or off. IsSecurityEnabled holds the new state as
 * passed.
 */
namespace Calretec.ExpertEstimation.Domain.Facts.SecurityConfiguration
{
    public class ServerSecurityStateChanged : IFact
    {
        public ServerSecurityStateChanged(bool isSecurityEnabled)
        {
            IsSecurityEnabled = isSecurityEnabled;
        }

        public bool IsSecurityEnabled { get; private set; }
    }
}
