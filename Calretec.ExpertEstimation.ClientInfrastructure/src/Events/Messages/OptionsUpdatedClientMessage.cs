/*
 * Hands the saved options to subscribers as one reference fixed at construction.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Events;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// The user saved new options.
    /// </summary>
    public class OptionsUpdatedClientMessage : ClientMessageBase
    {
        public OptionsUpdatedClientMessage(OptionsModel options)
        {
            // Kept as given, with no null check or copy.
            Options = options;
        }

        public OptionsModel Options { get; }
    }
}
