/*
 * Unscoped request carrying an Enums.AudibleAction chosen at construction and not changeable from
 * outside.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Infrastructure;

public class PlaySoundClientRequest : ClientRequestBase
{
    public PlaySoundClientRequest(Enums.AudibleAction action)
    {
        Action = action;
    }
    
    public Enums.AudibleAction Action { get; private set; }
}
