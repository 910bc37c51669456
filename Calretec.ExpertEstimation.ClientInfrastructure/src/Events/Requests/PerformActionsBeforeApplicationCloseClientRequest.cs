namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    /// <summary>
    /// Sent once while the client closes, before the broker drops its subscribers: every screen or
    /// service that subscribes does its last work (saving, releasing). Any number of subscribers,
    /// including none, may answer it.
    /// </summary>
    public class PerformActionsBeforeApplicationCloseClientRequest : ClientRequestBase
    {
        public PerformActionsBeforeApplicationCloseClientRequest()
        {
            MustBeHandled = false;
            StopsOnceHandled = false;
        }
    }
}
