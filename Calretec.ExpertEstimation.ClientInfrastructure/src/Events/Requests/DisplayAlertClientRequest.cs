/*
 * Request wrapping an alert built once in the constructor from title, message and severity.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    public class DisplayAlertClientRequest : ClientRequestBase
    {
        public DisplayAlertClientRequest(string title, string message, AlertSeverity severity)
        {
            Alert = new AlertModel(title, message, severity);
        }

        public AlertModel Alert { get; set; }
    }
}
