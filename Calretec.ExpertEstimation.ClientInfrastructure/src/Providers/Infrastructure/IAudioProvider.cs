/*
 * Returns raw audio bytes for an AudibleAction value.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers.Infrastructure
{
    public interface IAudioProvider
    {
        byte[] GetAudioForAction(AudibleAction action);
    }
}
