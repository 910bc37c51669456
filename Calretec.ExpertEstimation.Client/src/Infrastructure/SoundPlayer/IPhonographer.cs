/*
 * Contract for playing a sound supplied as a raw byte array.
 */
#nullable enable

namespace Calretec.ExpertEstimation.Client.Infrastructure.SoundPlayer
{
    public interface IPhonographer
    {
        void PlaySound(byte[] soundbite);
    }
}
