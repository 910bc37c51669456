/*
 * Loads the embedded sound assigned to an action as raw bytes. The audio options are read once
 * from the user settings in the constructor, so GetAudioForAction works from that snapshot, not
 * from later changes to the settings. A lookup takes the first configured sound for the action. It
 * then finds the first manifest resource in the executing assembly whose name contains "Sounds."
 * followed by the sound's enum name, and copies that resource's whole stream into a byte array.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers.Infrastructure
{
    public class AudioProvider : IAudioProvider
    {
        private readonly IUserSettingsProvider _userSettingsProvider;
        private AudioOptionsModel _audioOptions;

        public AudioProvider(IUserSettingsProvider userSettingsProvider)
        {
            _userSettingsProvider = userSettingsProvider;
            var options = _userSettingsProvider.GetSetting(m => m.Options);
            _audioOptions = options.AudioOptions;
        }
        
        public byte[] GetAudioForAction(AudibleAction action)
        {
            // No entry for the action, or an entry set to AudioSample.None, means silence, and the
            // caller gets null rather than an empty array.
            var configuredSound = _audioOptions.ConfiguredSounds.FirstOrDefault(s => s.Action == action);
            if (configuredSound == null || configuredSound.Sound == AudioSample.None)
            {
                return null;
            }

            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            // Matching is by substring, so any text before or after "Sounds.<name>" in the
            // resource name is allowed; with several matches the first one listed wins.
            var namespaceSoundName = assembly.GetManifestResourceNames().Where(
                n => n.Contains($"Sounds.{configuredSound.Sound.ToString()}"));

            using (var stream = assembly.GetManifestResourceStream(namespaceSoundName.FirstOrDefault()))
            {
                if (stream == null)
                {
                    return null;
                }

                // The buffer is sized from the stream length, so it holds exactly as many bytes as
                // the resource stream reports.
                var result = new Byte[stream.Length];
                stream.Read(result, 0, result.Length);
                return result;
            }
        }
    }
}
