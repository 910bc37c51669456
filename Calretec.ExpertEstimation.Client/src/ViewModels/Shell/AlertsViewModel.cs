/*
 * Keeps the list of alerts currently on screen. Alert messages and alert requests are handled the
 * same way: the alert is added and its delayed close starts. When the alert's elapsed event fires,
 * the alert is unsubscribed, removed and disposed.
 */
using System;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.Client.ViewModels.Shell
{
    /// <summary>
    /// The alerts shown over the client (Alert.OfError, OfWarning ...): each alert raised through
    /// the broker is listed, closes itself after a few seconds and is then removed.
    /// </summary>
    public class AlertsViewModel : PropertyChangedBase,
        IHandle<DisplayAlertClientMessage>,
        IHandle<DisplayAlertClientRequest>
    {
        public AlertsViewModel(IClientEventBroker clientEventBroker)
        {
            clientEventBroker.Subscribe(this);
        }

        public BindableCollection<AlertModel> Alerts { get; } = new BindableCollection<AlertModel>();

        public void Handle(DisplayAlertClientMessage message)
        {
            Show(message.Alert);
        }

        public void Handle(DisplayAlertClientRequest message)
        {
            Show(message.Alert);
            // Only the request form is marked as handled once its alert is shown.
            message.IsHandled = true;
        }

        private void Show(AlertModel alert)
        {
            // The handler is attached before the delayed close starts, so the elapsed event cannot
            // fire with no handler to remove the alert.
            alert.AlertElapsed += OnAlertElapsed;
            // The bound collection is changed only on the UI thread, because the calling thread
            // here and in the elapsed handler is not fixed.
            Execute.OnUIThread(() => Alerts.Add(alert));
            alert.BeginDelayedClose();
        }

        private void OnAlertElapsed(object sender, EventArgs e)
        {
            var alert = (AlertModel)sender;
            // The alert is unsubscribed before Dispose, so this view model no longer listens to an
            // alert it has removed.
            alert.AlertElapsed -= OnAlertElapsed;
            Execute.OnUIThread(() => Alerts.Remove(alert));
            alert.Dispose();
        }
    }
}
