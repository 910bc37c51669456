/*
 * Contract for a host with a settable busy flag and message, optional alerts, and a flag for
 * reduced visuals.
 */
#nullable enable

using Calretec.ExpertEstimation.Client.ViewModels.Shell;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Controls
{
    public interface ICanHaveABusyContainer
    {
        AlertsViewModel? Alerts { get; }
        bool IsBusy { get; set; }
        string? BusyMessage { get; set; }
        bool UseReducedVisuals { get; }
    }
}
