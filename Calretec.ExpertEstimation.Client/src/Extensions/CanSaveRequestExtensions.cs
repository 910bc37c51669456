using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Extensions
{
    public static class CanSaveRequestExtensions
    {
        /// <summary>
        /// Asks every handler of the sender's lock scope whether its data can be saved. When one
        /// says no, its validation results are shown and false is returned.
        /// </summary>
        public static bool DetermineCanSave(this ISendCanSaveRequest sender)
        {
            var request = new CanSaveClientRequest(sender.LockScope);
            sender.ClientEventBroker.PublishClientRequest(request, false);

            if (!request.CanSave && request.ValidationResults.Length > 0)
            {
                Alert.OfError("Save", request.ValidationResults);
            }

            return request.CanSave;
        }
    }
}
