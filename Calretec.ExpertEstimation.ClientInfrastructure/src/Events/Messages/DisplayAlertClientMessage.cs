using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// An alert (information, warning, success or error) for the shell to show.
    /// </summary>
    public class DisplayAlertClientMessage : ClientMessageBase
    {
        public DisplayAlertClientMessage(string title, string message, AlertSeverity severity)
        {
            Alert = new AlertModel(title, message, severity);
        }

        public AlertModel Alert { get; }
    }
}
