/*
 * Unscoped request carrying a single IsOpened flag, false until assigned.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Infrastructure;

public class IsProjectWorkspaceOpenedClientRequest : ClientRequestBase
{
    public bool IsOpened { get; set; }
}
