/*
 * Contract for a login mechanism bound to one authentication type that turns a request into a
 * response asynchronously.
 */
using System.Threading.Tasks;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Security
{
    public interface IAuthenticationProvider
    {
        AuthenticationType AuthType { get; }

        Task<AuthenticationResponse> LoginAsync(AuthenticationRequest authRequest);
    }
}
