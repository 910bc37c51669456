/*
 * Pairs an AudibleAction with the AudioSample chosen to play for it, as a settable option.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Options
{
    public class SoundForAction
    {
        public AudibleAction Action { get; set; }

        public AudioSample Sound { get; set; }
    }
}
