/*
 * Creates a new random GUID for each request and logs it at debug level. It keeps no state, so
 * every call returns a different token.
 */
using System;
using Serilog;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Helpers
{
    public class ClientRequestTokenManager : IClientRequestTokenManager
    {
        public ClientRequestTokenManager()
        {
        }

        public Guid InitialiseToken()
        {
            var requestToken = Guid.NewGuid();
            Log.Debug("[CRTM] - Request Token Initialised - {requestToken}", requestToken);

            return requestToken;
        }
    }
}
