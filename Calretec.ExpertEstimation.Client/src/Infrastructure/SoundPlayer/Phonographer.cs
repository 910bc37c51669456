#nullable enable

using System.IO;
using Serilog;

namespace Calretec.ExpertEstimation.Client.Infrastructure.SoundPlayer
{
    /// <summary>
    /// Plays a sound given as the bytes of a WAV file (e.g. a notification sound) without blocking
    /// the caller; an empty sound plays nothing.
    /// </summary>
    public class Phonographer : IPhonographer
    {
        public void PlaySound(byte[] soundbite)
        {
            if (soundbite == null || soundbite.Length == 0)
            {
                return;
            }

            try
            {
                using var stream = new MemoryStream(soundbite);
                var player = new System.Media.SoundPlayer(stream);
                player.Load();
                player.Play();
            }
            catch (System.Exception e)
            {
                Log.Warning(e, "[Phonographer] The sound could not be played.");
            }
        }
    }
}
